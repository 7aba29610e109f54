// Stand-in for the maker's shell toolkit (JaldeMex.CustomerSoftware.Pace.ShellToolkit): a dialog
// with custom content and its own buttons, shown in a DialogWindow.
using System.Collections.Generic;
using System.Windows;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox
{
    /// <summary>
    /// A button of a custom dialog: its caption and the result it gives.
    /// </summary>
    public class DialogButtonItem
    {
        public string Caption { get; set; }

        public string Description { get; set; }

        public DialogButtonResult Result { get; set; }
    }

    /// <summary>
    /// What a dialog window shows: a title, an icon, an instruction or a custom content, and buttons.
    /// </summary>
    public interface IDialogInformation
    {
        string Title { get; }

        DialogIcon Icon { get; }

        string Instruction { get; }

        object CustomContent { get; }

        IList<DialogButtonItem> Buttons { get; }
    }

    /// <summary>
    /// A custom dialog: a title, an icon, a content and buttons.
    /// </summary>
    public class DialogInformation : IDialogInformation
    {
        private readonly List<DialogButtonItem> _buttons = new List<DialogButtonItem>();

        public string Title { get; set; }

        public DialogIcon Icon { get; set; }

        public string Instruction { get; set; }

        public object CustomContent { get; set; }

        public IList<DialogButtonItem> Buttons
        {
            get { return _buttons; }
        }

        public void AddButtonItem(DialogButtonItem item)
        {
            _buttons.Add(item);
        }

        internal DialogButtonResult Show(Window owner)
        {
            var window = new DialogWindow(this) { SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            if (owner != null && owner.IsLoaded)
            {
                window.Owner = owner;
            }

            window.ShowDialog();
            return window.Result;
        }
    }
}
