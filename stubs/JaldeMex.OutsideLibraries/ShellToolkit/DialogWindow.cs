// Stand-in for the maker's shell toolkit (JaldeMex.CustomerSoftware.Pace.ShellToolkit): its dialog
// window with a custom content and a row of buttons, each closing the window with its result.
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox
{
    /// <summary>
    /// A modal window showing a dialog's content and buttons; Result is the button clicked, None
    /// when the window was closed otherwise.
    /// </summary>
    public class DialogWindow : Window
    {
        /// <summary>
        /// Makes the window of a dialog, over an owner window (when it is shown).
        /// </summary>
        public DialogWindow(Window owner, IDialogInformation information)
            : this(information)
        {
            if (owner != null && owner.IsLoaded)
            {
                this.Owner = owner;
                this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }

        public DialogWindow(IDialogInformation information)
        {
            this.Title = information.Title;
            var panel = new DockPanel { Margin = new Thickness(8) };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            DockPanel.SetDock(buttons, Dock.Bottom);
            foreach (var item in information.Buttons)
            {
                var button = new Button { Content = item.Caption, ToolTip = item.Description, MinWidth = 75, Margin = new Thickness(4, 8, 0, 0) };
                var result = item.Result;
                button.Click += (s, e) =>
                {
                    this.Result = result;
                    this.DialogResult = result != DialogButtonResult.Cancel && result != DialogButtonResult.No;
                };
                buttons.Children.Add(button);
            }

            panel.Children.Add(buttons);
            panel.Children.Add(new ContentControl { Content = information.CustomContent ?? information.Instruction });
            this.Content = panel;
        }

        /// <summary>
        /// Gets the result of the button that closed the window.
        /// </summary>
        public DialogButtonResult Result { get; private set; }
    }
}
