/*
 * Code-behind for the page properties grid that keeps help text within the display's limits as the
 * user types: at most MaxLinesCount lines, each shorter than MaxCharCount characters and narrower
 * than 228 pixels as measured with GDI+. On each text change the help handler calls
 * UpdateTextAndCaretPosition, which asks Wrap to rebuild the text with soft line breaks for every
 * TextChange and then moves the caret to match. Rewriting the text raises TextChanged again, so
 * both text handlers share the _isAlreadyCheckingSize guard to ignore those nested events. The
 * grid also keeps the DisplayEditorPresenter it receives as DataContext and passes it to
 * EventAssistant when the edit event button is clicked.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;

    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Extensions;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Mapping;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;

    /// <summary>
    /// Interaction logic for PageDisplayPropertiesGrid.xaml
    /// </summary>
    public partial class PageDisplayPropertiesGrid : UserControl, ICommonView {
        #region CONSTANT
        private const int MaxLinesCount = 15;
        private const int MaxCharCount = 40;
        private const int MaxCharCountUnicode = 20;
        #endregion

        #region ATTRIBUTE
        private DisplayEditorPresenter _presenter;

        /// <summary>
        /// Re-entrancy guard shared by both TextChanged handlers; it is true while one of them is
        /// rewriting a TextBox.
        /// </summary>
        private bool _isAlreadyCheckingSize = false;

        #endregion 

        #region PROPERTY
        /// <summary>
        /// Wrapper used by the help handler; the other handler passes the field itself because a
        /// property cannot be passed by ref.
        /// </summary>
        private bool IsAlreadyCheckingSize
        {
            get
            {
                return this._isAlreadyCheckingSize;
            }
            set
            {
                this._isAlreadyCheckingSize = value;
            }
        }
        #endregion 

        #region CONSTRUCTOR
        /// <summary>
        /// Initializes a new instance of the <see cref="PageDisplayPropertiesGrid"/> class.
        /// </summary>
        public PageDisplayPropertiesGrid()
        {
            this.InitializeComponent();
        }
        #endregion
        #region EVENT_HANDLER
        private void TextBoxBase_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // The guard field is passed by ref, so DisplayTextSizeHelper works with the same flag
            // that the help handler checks.
            DisplayTextSizeHelper.TextChanged_CheckSize(sender, e, 116, ref this._isAlreadyCheckingSize);
        }

        private void TextboxTextHelp_TextChanged(object sender, TextChangedEventArgs e)
        {
            if(sender is TextBox)
            {
                TextBox textBox = sender as TextBox;
                string text = textBox.Text;

                // Empty text is never wrapped, and a nested event raised by the tb.Text assignment
                // below is skipped because the flag is already set.
                if(!string.IsNullOrEmpty(text) && !this.IsAlreadyCheckingSize)
                {
                    this.IsAlreadyCheckingSize = true;

                    try
                    {
                        if(e.Changes != null && e.Changes.Count > 0)
                        {
                            UpdateTextAndCaretPosition(textBox, e.Changes);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        // Cleared in finally so that a failed wrap does not block later edits.
                        this.IsAlreadyCheckingSize = false;
                    }
                }
            }
        }

        /// <summary>
        /// Each change is wrapped against the TextBox's current text, which an earlier change in
        /// the loop may already have rewritten; a result of "-1" leaves the text untouched.
        /// </summary>
        private static void UpdateTextAndCaretPosition(TextBox tb, IEnumerable<TextChange> changes)
        {
            int acceptedInputLength;
            int offsetCaret;

            foreach(TextChange change in changes)
            {
                string text = tb.Text;

                string str1 = Wrap(MaxCharCount, MaxLinesCount, text, change, out acceptedInputLength, out offsetCaret);

                if(str1 == "-3" && acceptedInputLength == -8333)
                {
                    string res = text.Substring(0, change.Offset);
                    res += text.Substring(change.Offset + change.AddedLength);

                    tb.Text = res;
                    tb.CaretIndex = change.Offset;
                    return;
                }

                if(str1 != "-1")
                {
                    tb.Text = str1;
                }

                // After a removal, the caret goes to the change offset shifted by offsetCaret,
                // which accounts for soft breaks removed before that point and added ahead of it.
                if(change.RemovedLength > 0)
                {
                    tb.CaretIndex = change.Offset + offsetCaret;
                }

                // After an insertion, the caret lands after the accepted part of the input.
                // Example: with text "ab\ncd" holding a soft break, typing "x" at offset 5 gives
                // Wrap "abcdx", acceptedInputLength 1 and offsetCaret -1, so the caret goes to 5 +
                // 1 - 1 = 5, right after the x.
                if(change.AddedLength > 0)
                {
                    int newCaretIndex = change.Offset + acceptedInputLength + offsetCaret;
                    tb.CaretIndex = newCaretIndex;
                }
            }
        }

        /// <summary>
        /// Measures a line with the shared GDI+ font and format on a throwaway 1×1 bitmap and
        /// rounds the width up; non-ASCII text gets 23 extra pixels of margin.
        /// </summary>
        private static int MeasureTextSizeInPixels(string line, bool isAscii)
        {
            using (Bitmap image = new Bitmap(1, 1))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image))
                {
                    var size = g.MeasureString(line, DisplayValidationHelper.Font, DisplayValidationHelper.PointF, DisplayValidationHelper.StringFormat);

                    return !isAscii ? (System.Drawing.Size.Ceiling(size).Width + 23) : (System.Drawing.Size.Ceiling(size).Width);
                }
            }
        }

        /// <summary>
        /// Drops one trailing character per round until the prefix is both under 228 pixels and
        /// shorter than max, then returns its length; if the string runs out, max is returned.
        /// Example: with max 40, a 45-character string that is narrow enough is cut to 39
        /// characters.
        /// </summary>
        private static int MeasureMaxCharIndexForMaxTextSizeInPixels(string tempPart, int max, bool isAscii)
        {
            while (!string.IsNullOrEmpty(tempPart))
            {
                if (MeasureTextSizeInPixels(tempPart, isAscii) < 228 && tempPart.Length < max)
                {
                    return tempPart.Length;
                }

                tempPart = tempPart.Substring(0, tempPart.Length - 1);
            }

            return max;
        }

        /// <summary>
        /// Rebuilds the text with soft breaks and shrinks the accepted input until the result has
        /// at most maximumLinesCount lines. Each attempt keeps the first addedLength characters of
        /// the inserted text. If even zero characters do not fit, addedLength reaches -1 and "-1"
        /// is returned.
        /// </summary>
        private static string Wrap(int maximumCharsCount, int maximumLinesCount, string text, TextChange change, out int acceptedInputLength, out int offsetCaret)
        {
            bool isAscii = false;

            if (text.IsAsciiOrExtended())
            {
                isAscii = true;
            }
            else
            {
                isAscii = false;
            }

            offsetCaret = 0;

            if (string.IsNullOrEmpty(text))
            {
                acceptedInputLength = 0;

                return string.Empty;
            }

            string actualText;

            int offset = change.Offset;

            int addedLength = change.AddedLength;

            // Soft breaks written by Wrap are a lone "\n" and are dropped here. Hard breaks,
            // "\r\n" (Environment.NewLine on Windows), survive: the pair loses its "\n", and the
            // "\r" is expanded back to "\r\n".
            string newText = text.Substring(0, offset).Replace("\n", string.Empty).Replace("\r", Environment.NewLine);

            // Number of characters the normalization removed before the change point, with each
            // soft break counting one; it maps offset into the unwrapped text and sets the
            // starting value of offsetCaret.
            int oldLineBreakCount = offset - newText.Length;

            string tempText = text.Substring(offset + addedLength).Replace("\n", string.Empty).Replace("\r", Environment.NewLine);

            // The inserted text is taken raw, so any "\n" in it is kept and handled by the
            // line-break search below.
            string tempTextTemp = text.Substring(offset, addedLength);

            offset = offset - oldLineBreakCount;

            int linesCount;

            do
            {
                int addedLineBreak = 0;

                offsetCaret = -oldLineBreakCount;

                acceptedInputLength = 0;

                if (addedLength == -1)
                {
                    return "-1";
                }

                actualText = string.Empty;

                tempTextTemp = tempTextTemp.Substring(0, addedLength);

                string editedText = string.Format("{0}{1}{2}", newText, tempTextTemp, tempText);

                // Each part is one hard line, and wrapping happens only inside a part.
                string[] parts = editedText.Split(new[] {Environment.NewLine }, StringSplitOptions.None);

                for(int i = 0; i < parts.Length; i++)
                {
                    string part = parts[i];
                    int size = MeasureTextSizeInPixels(part, isAscii);

                    // ASCII text gets 10 pixels of margin here, while non-ASCII text already got
                    // 23 inside MeasureTextSizeInPixels.
                    if (text.IsAsciiOrExtended())
                    {
                        size = size + 10;
                    }

                    if (size < 228 && part.Length < maximumCharsCount)
                    {
                        // The last part gets no trailing NewLine, so the result does not end with
                        // an empty line.
                        if (IsLastLine(i, parts.Length))
                        {
                            actualText = string.Format("{0}{1}", actualText, part);
                        }
                        else
                        {
                            string tempString = string.Format("{0}{1}", part, Environment.NewLine);

                            addedLineBreak += tempString.Length;

                            actualText = string.Format("{0}{1}", actualText, tempString);
                        }
                    }
                    else
                    {
                        // die einzelne Zeile ist zu lang!!! :(
                        int k = 0;

                        // Cuts the too-long line into pieces starting at k until the rest fits.
                        while (k < part.Length)
                        {
                            int hm = part.Length - k;

                            if (hm < maximumCharsCount && MeasureTextSizeInPixels(part.Substring(k, hm), isAscii) < 228)
                            {
                                if (IsLastLine(i, parts.Length))
                                {
                                    string tempString = part.Substring(k, hm);

                                    actualText = string.Format("{0}{1}", actualText, tempString);
                                }
                                else
                                {
                                    string tempString = string.Format("{0}{1}", part.Substring(k, hm), Environment.NewLine);

                                    actualText = string.Format("{0}{1}", actualText, tempString);

                                    addedLineBreak += tempString.Length;
                                }

                                k = part.Length;
                            }
                            else
                            {
                                // wenn vorhanden vor Zeilenende Umbruch
                                int pos = part.Substring(k).IndexOf('\n');

                                // A "\n" taken from the raw inserted text ends the piece there if
                                // the piece fits, so no extra break is added.
                                if (pos != -1 && MeasureTextSizeInPixels(part.Substring(k, pos + 1), isAscii) < 228 && part.Substring(k, pos + 1).Length < maximumCharsCount)
                                {
                                    string tempString = part.Substring(k, pos + 1);

                                    actualText = string.Format("{0}{1}", actualText, tempString);

                                    addedLineBreak += tempString.Length;

                                    k += tempString.Length;
                                }
                                else
                                {
                                    int length = BreakLine(part, k, maximumCharsCount, isAscii);

                                    string tempString = part.Substring(k, length);

                                    actualText = string.Format("{0}{1}", actualText, tempString);

                                    addedLineBreak += tempString.Length;

                                    // If the character right after the piece is already "\n", no
                                    // soft break is added before it.
                                    char c = part[length + k];

                                    if (c != '\n')
                                    {
                                        char f = '\n';
                                        string temp1 = f.ToString(CultureInfo.InvariantCulture);
                                        actualText = string.Format("{0}{1}", actualText, temp1);
                                    }

                                    int newInputEnd = offset + addedLength;

                                    int newInputStart = addedLineBreak;

                                    // addedLineBreak counts the characters written so far; a soft
                                    // break written before the end of the inserted text moves the
                                    // caret one place further.
                                    if (newInputStart < newInputEnd)
                                    {
                                        offsetCaret = offsetCaret + 1;
                                    }

                                    k += length;
                                }
                            }
                        }
                    }
                }

                // Counting by '\n' includes hard breaks, since each Environment.NewLine ends in
                // "\n".
                linesCount = string.IsNullOrEmpty(actualText) ? 0 : actualText.Split('\n').Length;

                acceptedInputLength = addedLength;

                // A trailing Environment.NewLine is dropped as a whole so that the next attempt
                // does not keep a lone "\r".
                if (tempTextTemp.EndsWith(Environment.NewLine))
                {
                    addedLength = addedLength - 2;
                }
                else
                {
                    addedLength--;
                }
            }
            while (linesCount > maximumLinesCount);

            return actualText;
        }

        /// <summary>
        /// Returns how many characters from pos go on the current line. It scans back from at most
        /// max - 1 characters ahead for a whitespace character where the text before it is no wider
        /// than 228 pixels. It then returns that length plus one, so the whitespace ends the line.
        /// Without such a break point, it falls back to the prefix length from
        /// MeasureMaxCharIndexForMaxTextSizeInPixels.
        /// </summary>
        private static int BreakLine(string text, int pos, int max, bool isAcii)
        {
            int hm = text.Length - 1 - pos > 0 ? Math.Min(max - 1, text.Length - 1 - pos) : max - 1;

            while (hm >= 0 && (!char.IsWhiteSpace(text[pos + hm]) || MeasureTextSizeInPixels(text.Substring(pos, hm), isAcii) > 228))
            {
                hm--;
            }

            int count = text.Length - 1 - pos > 0 ? Math.Min(max - 1, text.Length - 1 - pos) : max - 1;

            if (hm < 0 || hm + pos == count || !char.IsWhiteSpace(text[pos + hm]))
            {
                return MeasureMaxCharIndexForMaxTextSizeInPixels(text.Substring(pos), max, isAcii);
            }

            return hm + 1;
        }

        private static bool IsLastLine(int i, int length)
        {
            return i + 1 >= length;
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
            // Only a change to a new DisplayEditorPresenter replaces _presenter; other DataContext
            // values keep the previous one.
            if (e.Property.Name == "DataContext" && e.NewValue != e.OldValue && e.NewValue is DisplayEditorPresenter) {
                this._presenter = e.NewValue as DisplayEditorPresenter;
            }

            base.OnPropertyChanged(e);
        }
        #endregion

        private void OnEditEventClick(object sender, RoutedEventArgs e)
        {
            // _presenter is null here until a DisplayEditorPresenter has been set as DataContext.
            EventAssistant.Show(this._presenter);
        }

        #region ICommonView Members

        public void Display(string message, string title, InformationLevel level) {
            throw new System.NotImplementedException();
        }

        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses) {
            throw new System.NotImplementedException();
        }

        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false) {
            throw new System.NotImplementedException();
        }
        #endregion
    }
}
