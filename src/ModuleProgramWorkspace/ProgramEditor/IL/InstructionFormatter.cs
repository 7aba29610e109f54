/*
 * Renders IL instruction text into a FlowDocument for the IL editor and reads it back as plain
 * text. SetText clears the document and appends the text as runs, each coloured by what it
 * contains. In text split by '!', each piece is marked as an operator, an immediate value or an
 * operand. Text without '!' is either a single operator, a "%L" label or an operand. The '!'
 * characters act only as separators and do not appear in the rendered document.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.IL
{
	using System;
	using System.Linq;
	using System.Globalization;
	using System.Windows.Documents;
	using Xceed.Wpf.Toolkit;
    using JaldeMex.Automation.SoMachineBasic.Business;
    using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;

	/// <summary>
	/// Class that define the parser text to be shown in the IL Editor
	/// </summary>
	public class InstructionFormatter : ITextFormatter
	{
		private const string ColorOperator = "#0033FF";
		private const string ColorImmediate = "#FF8000";
		private const string ColorOperand = "#000000";
		private const string ColorDefault = "#000000";

		/// <summary>
		/// Gets the text from the flowdocument
		/// </summary>
		/// <param name="document">flowdocument</param>
		/// <returns></returns>
		public string GetText(FlowDocument document)
		{
			// The range covers the whole document, so the text returned includes the paragraph
			// breaks WPF adds between blocks.
			TextRange textRange = new TextRange(document.ContentStart, document.ContentEnd);
			return textRange.Text;
		}

		/// <summary>
		/// Sets the text into the flowdocument
		/// </summary>
		/// <param name="document">flowdocument</param>
		/// <param name="text">text</param>
		public void SetText(FlowDocument document, string text)
		{
			// Only leading and trailing line breaks are removed; spaces are kept and appear in the
			// rendered text.
			var formattedText = text.Trim(new char[] { '\n', '\r' });

			document.Blocks.Clear();
			// A fixed page width of 1000 is set on every call.
			document.PageWidth = 1000;

			if (formattedText.Length > 0)
			{
				TextRange textRange = new TextRange(document.ContentStart, document.ContentEnd);
				if (formattedText.Contains('!'))
				{
					// Worked example: "A!!B" splits into "A", "" and "B". The empty piece is
					// skipped, and "A" and "B" are appended one after the other with no separator.
					var strArray = formattedText.Split(new char[] { '!' });
					foreach (var str in strArray)
					{
						if (str.Length > 0)
						{
							// Collapsing the range to the document end and setting Text appends
							// the piece there and leaves the range on just that piece, so the
							// colour applies to it alone.
							textRange.Select(document.ContentEnd, document.ContentEnd);
							textRange.Text = str;
							// The operator lookup trims and upper-cases its copy, so "ld " and
							// "LD" match alike, while the appended text keeps its original case
							// and spacing.
							if (InstructionConstants.ValidOperators.Contains(str.Trim().ToUpper(CultureInfo.InvariantCulture)))
							{
								textRange.ApplyPropertyValue(TextElement.ForegroundProperty, ColorOperator);
							}
							else if (Utils.IsNumeric(str, NumberStyles.Float) ||
									Utils.IsBool(str) ||
									Utils.IsHexadecimal(str) ||
									Utils.IsTwoChars(str))
							{
								textRange.ApplyPropertyValue(TextElement.ForegroundProperty, ColorImmediate);
							}
							else
							{
								textRange.ApplyPropertyValue(TextElement.ForegroundProperty, ColorOperand);
							}
						}
					}
				}
				else
				{
					if (InstructionConstants.SingleOperators.Contains(formattedText.Trim().ToUpper(CultureInfo.InvariantCulture)))
					{
						textRange.Select(document.ContentEnd, document.ContentEnd);
						textRange.Text = formattedText;
						textRange.ApplyPropertyValue(TextElement.ForegroundProperty, ColorOperator);
					}
					else
					{
						// Only a single character after "%L" is tested for a digit. "%L5:" gets
						// the operator colour, while "%LX:" and "%L:" get the operand colour. Any
						// text that passes both checks has at least three characters, so
						// Substring(2, 1) cannot run past the end.
						if (formattedText.Trim().ToUpper(CultureInfo.InvariantCulture).StartsWith("%L") &&
							formattedText.Trim().EndsWith(":"))
						{
							int number;
							if (int.TryParse(formattedText.Trim().Substring(2, 1), out number))
							{
								textRange.Select(document.ContentEnd, document.ContentEnd);
								textRange.Text = formattedText;
								textRange.ApplyPropertyValue(TextElement.ForegroundProperty, ColorOperator);
							}
							else
							{
								textRange.Select(document.ContentEnd, document.ContentEnd);
								textRange.Text = formattedText;
								textRange.ApplyPropertyValue(TextElement.ForegroundProperty, ColorOperand);
							}
						}
						else
						{
							textRange.Select(document.ContentEnd, document.ContentEnd);
							textRange.Text = formattedText;
							textRange.ApplyPropertyValue(TextElement.ForegroundProperty, ColorOperand);
						}
					}
				}
			}
		}
	}
}
