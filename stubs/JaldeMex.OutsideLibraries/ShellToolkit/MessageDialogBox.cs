// Stand-in for the maker's shell toolkit (JaldeMex.CustomerSoftware.Pace.ShellToolkit): its
// message dialog, shown here through the WPF message box.
using System.Windows;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox
{
    public enum DialogIcon
    {
        None,
        Question,
        Warning,
        Error,
        Information
    }

    public enum DialogButtons
    {
        OK = 0,
        OKCancel = 1,
        YesNoCancel = 3,
        YesNo = 4
    }

    public enum DialogButtonResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No
    }

    /// <summary>
    /// Modal message box with a title, a message, an icon and a set of buttons.
    /// </summary>
    public static class MessageDialogBox
    {
        public static DialogButtonResult ShowDialog(string title, string message, DialogIcon icon, DialogButtons buttons)
        {
            var result = MessageBox.Show(message ?? string.Empty, title ?? string.Empty, (MessageBoxButton)buttons, ToImage(icon));
            switch (result)
            {
                case MessageBoxResult.OK:
                    return DialogButtonResult.OK;
                case MessageBoxResult.Cancel:
                    return DialogButtonResult.Cancel;
                case MessageBoxResult.Yes:
                    return DialogButtonResult.Yes;
                case MessageBoxResult.No:
                    return DialogButtonResult.No;
                default:
                    return DialogButtonResult.None;
            }
        }

        private static MessageBoxImage ToImage(DialogIcon icon)
        {
            switch (icon)
            {
                case DialogIcon.Question:
                    return MessageBoxImage.Question;
                case DialogIcon.Warning:
                    return MessageBoxImage.Warning;
                case DialogIcon.Error:
                    return MessageBoxImage.Error;
                case DialogIcon.Information:
                    return MessageBoxImage.Information;
                default:
                    return MessageBoxImage.None;
            }
        }
    }
}
