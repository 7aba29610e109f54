// Stand-in for the maker's shell toolkit (JaldeMex.CustomerSoftware.Pace.ShellToolkit): a dialog
// with custom content and its own buttons, shown as a WPF window.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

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
    /// A custom dialog: a title, an icon, a content and buttons.
    /// </summary>
    public class DialogInformation
    {
        private readonly List<DialogButtonItem> _buttons = new List<DialogButtonItem>();

        public string Title { get; set; }

        public DialogIcon Icon { get; set; }

        public object CustomContent { get; set; }

        public void AddButtonItem(DialogButtonItem item)
        {
            _buttons.Add(item);
        }

        internal DialogButtonResult Show(Window owner)
        {
            var result = DialogButtonResult.None;
            var window = new Window { Title = Title, SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            if (owner != null && owner.IsLoaded)
            {
                window.Owner = owner;
            }

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            foreach (var item in _buttons)
            {
                var button = new Button { Content = item.Caption, ToolTip = item.Description, MinWidth = 75, Margin = new Thickness(4) };
                var itemResult = item.Result;
                button.Click += (s, e) =>
                {
                    result = itemResult;
                    window.Close();
                };
                buttons.Children.Add(button);
            }

            var panel = new DockPanel { Margin = new Thickness(10) };
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(new ContentControl { Content = CustomContent });
            window.Content = panel;
            window.ShowDialog();
            return result;
        }
    }
}
