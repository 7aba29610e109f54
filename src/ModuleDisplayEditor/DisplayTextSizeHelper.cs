/*
 * Keeps display text within a width limit as it is typed. A TextChanged handler passes the event
 * to a size check for plain text boxes, or for text fields that don't use user labels. The check
 * asks DisplayValidationHelper to shrink the text, then writes back the result and the caret. The
 * caller owns the reentrancy flag, passed by reference, so the write-back does not start a second
 * check.
 */
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor.TextField;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor
{
    public static class DisplayTextSizeHelper
    {
        public static void TextChanged_CheckSize(object sender, TextChangedEventArgs e, int maxWidth, ref bool isHandlingText)
        {
            var sourceTextBox = sender as TextBox;
            var sourceTextField = sender as TextField.TextField;

            if (sourceTextBox == null && sourceTextField == null)
                return;

            // A sender that is a TextBox takes the first branch, and a TextField that uses user
            // labels is left unchecked.
            if (sourceTextBox != null)
                CheckTextSize(sourceTextBox, e, maxWidth, ref isHandlingText);
            else if (!sourceTextField.UseUserLabels)
                CheckTextSize(sourceTextField, e, maxWidth, ref isHandlingText);            
        }

        public static void CheckTextSize(TextBox textbox, TextChangedEventArgs e, int maxWidth, ref bool isHandlingText)
        {
            var str = textbox.Text;

            if (string.IsNullOrEmpty(str) || isHandlingText)
                return;

            try
            {
                // Setting the flag before writing Text makes the nested TextChanged raised by that
                // write return at once. The finally block clears it again, even on the early
                // return below.
                isHandlingText = true;

                if (e.Changes == null || e.Changes.Count <= 0)
                    return;
                
                var caretIndex = textbox.CaretIndex;

                var result = DisplayValidationHelper.ShrinkToFitKeyPadControl(str, maxWidth, e, out caretIndex);
                
                // Text is rewritten only when the shrunk result differs ordinally, so text that
                // already fits keeps its caret untouched.
                if (string.CompareOrdinal(str, result) != 0)
                {
                    textbox.Text = result;
                    textbox.CaretIndex = caretIndex;
                }                
            }
            finally
            {
                isHandlingText = false;
            }
        }

        public static void CheckTextSize(TextField.TextField textfield, TextChangedEventArgs e, int maxWidth, ref bool isHandlingText)
        {
            var str = textfield.Text;

            if (string.IsNullOrEmpty(str) || isHandlingText)
                return;

            try
            {
                isHandlingText = true;

                if (e.Changes == null || e.Changes.Count <= 0)
                    return;

                var caretIndex = textfield.CaretIndex;

                var result = DisplayValidationHelper.ShrinkToFitKeyPadControl(str, maxWidth, e, out caretIndex);

                if (string.CompareOrdinal(str, result) != 0)
                {
                    textfield.Text = result;
                    textfield.CaretIndex = caretIndex;
                }
            }
            finally
            {
                isHandlingText = false;
                // Unlike the TextBox overload, this marks the routed event handled whenever the
                // try block is entered, including when the change list is empty.
                e.Handled = true;
            }
        }
    }
}
