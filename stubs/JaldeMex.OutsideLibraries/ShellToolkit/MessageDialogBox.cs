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
        Information,
        Generic = None,
        Nothing = None,
        warning = Warning
    }

    public enum DialogButtons
    {
        OK = 0,
        OKCancel = 1,
        YesNoCancel = 3,
        YesNo = 4,
        Ok = OK,
        ok = OK,
        Close = OK,
        OkCancel = OKCancel,
        OkAndCancel = OKCancel,
        RetryAndCancel = OKCancel,
        YesAndNo = YesNo,
        YesNoAndCancel = YesNoCancel,
        // The button sets answer by position: OK is Button3.
        OkButtons = 10,
        OkCancelButtons = 11
    }

    public enum DialogButtonResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No,
        Ok = OK,
        Button1,
        Button2,
        Button3,
        EnterPressed
    }

    /// <summary>
    /// Modal message box with a title, a message, an icon and a set of buttons.
    /// </summary>
    public static class MessageDialogBox
    {
        public static DialogButtonResult ShowDialog(string title, string message, string details, DialogIcon icon, DialogButtons buttons)
        {
            return ShowDialog(title, string.IsNullOrEmpty(details) ? message : message + "\n\n" + details, icon, buttons);
        }

        public static DialogButtonResult ShowDialog(string title, string message, string details, DialogIcon icon)
        {
            return ShowDialog(title, message, details, icon, DialogButtons.OK);
        }

        public static DialogButtonResult ShowDialog(DialogInformation information)
        {
            return information.Show(Application.Current == null ? null : Application.Current.MainWindow);
        }

        public static DialogButtonResult ShowDialog(Window owner, DialogInformation information)
        {
            return information.Show(owner);
        }

        public static DialogButtonResult ShowDialog(string title, string message, DialogIcon icon, DialogButtons buttons)
        {
            var positional = buttons == DialogButtons.OkButtons || buttons == DialogButtons.OkCancelButtons;
            var boxButtons = buttons == DialogButtons.OkButtons ? MessageBoxButton.OK : buttons == DialogButtons.OkCancelButtons ? MessageBoxButton.OKCancel : (MessageBoxButton)buttons;
            var result = MessageBox.Show(message ?? string.Empty, title ?? string.Empty, boxButtons, ToImage(icon));
            switch (result)
            {
                case MessageBoxResult.OK:
                    return positional ? DialogButtonResult.Button3 : DialogButtonResult.OK;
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

        public static DialogButtonResult ShowDialog(string title, string message)
        {
            return ShowDialog(title, message, DialogIcon.None, DialogButtons.OK);
        }

        public static DialogButtonResult ShowDialog(string title, string message, string details)
        {
            return ShowDialog(title, message, details, DialogIcon.None, DialogButtons.OK);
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
