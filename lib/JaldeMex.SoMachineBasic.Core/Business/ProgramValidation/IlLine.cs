using System.Globalization;
using System.Text.RegularExpressions;

namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation
{
    /// <summary>
    /// A line of instruction list: an optional label (%L1:), an operator, its operand and a comment
    /// ((* ... *)), or an error when the line can't be read.
    /// </summary>
    public class IlLine
    {
        private static readonly Regex LineRegex = new Regex(
            @"^\s*(?:(?<label>%L\d+)\s*:)?\s*(?<op>[A-Za-z_]+\(?|\))?\s*(?<operand>.*?)\s*(?:\(\*(?<comment>.*)\*\))?\s*$");

        public string Label { get; private set; }

        public string Operator { get; private set; }

        public string Operand { get; private set; }

        public string Comment { get; private set; }

        /// <summary>
        /// Gets the error of the line, or null.
        /// </summary>
        public string Error { get; private set; }

        /// <summary>
        /// Reads a line; an operator that isn't one, a missing or needless operand, or an invalid
        /// operand give an error.
        /// </summary>
        public static IlLine Parse(string text)
        {
            var match = LineRegex.Match(text ?? string.Empty);
            var line = new IlLine
            {
                Label = match.Groups["label"].Success ? match.Groups["label"].Value.ToUpperInvariant() : null,
                Operator = match.Groups["op"].Value.ToUpper(CultureInfo.InvariantCulture),
                Operand = match.Groups["operand"].Value,
                Comment = match.Groups["comment"].Success ? match.Groups["comment"].Value.Trim() : null
            };

            if (!match.Success)
            {
                line.Error = "Syntax error";
            }
            else if (line.Operator.Length == 0)
            {
                if (line.Operand.Length > 0)
                {
                    line.Error = line.Operand.StartsWith("[") ? OperandValidator.CheckIlOperand(line.Operator, line.Operand) : "Missing operator";
                }
            }
            else if (InstructionConstants.SingleOperators.Contains(line.Operator))
            {
                if (line.Operand.Length > 0)
                {
                    line.Error = "No operand expected";
                }
            }
            else if (!InstructionConstants.OperandOperators.Contains(line.Operator))
            {
                line.Error = "Unknown operator " + line.Operator;
            }
            else if (line.Operand.Length == 0)
            {
                if (!line.Operator.EndsWith("("))
                {
                    line.Error = "Missing operand";
                }
            }
            else
            {
                line.Error = OperandValidator.CheckIlOperand(line.Operator, line.Operand);
            }

            return line;
        }

        /// <summary>
        /// Gets the line as the editor shows it: '!' separates the operator from its operand.
        /// </summary>
        public string ToSourceIl()
        {
            var text = this.Operand.Length > 0 ? this.Operator + "!" + " " + this.Operand : this.Operator;
            if (this.Label != null)
            {
                text = this.Label + ":!" + text;
            }

            return text;
        }

        public override string ToString()
        {
            var text = (this.Operator + " " + this.Operand).Trim();
            if (this.Label != null)
            {
                text = this.Label + ": " + text;
            }

            return this.Comment != null ? (text + " (*" + this.Comment + "*)").Trim() : text;
        }
    }
}
