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
        /// The buttons a window made from a title shows.
        /// </summary>
        public enum Button
        {
            Ok,
            OkCancel
        }

        /// <summary>
        /// A window with a title and the given buttons, its content set later.
        /// </summary>
        public DialogWindow(string title, Button button)
            : this(TitleAndButtons(title, button))
        {
        }

        /// <summary>
        /// Gets or sets what the window is opened for, as its caller names it.
        /// </summary>
        public string DialogType { get; set; }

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
                var button = new System.Windows.Controls.Button { Content = item.Caption, ToolTip = item.Description, MinWidth = 75, Margin = new Thickness(4, 8, 0, 0) };
                var result = item.Result;
                button.Click += (s, e) =>
                {
                    this.Result = result;
                    this.DialogResult = result != DialogButtonResult.Cancel && result != DialogButtonResult.No;
                };
                buttons.Children.Add(button);
            }

            this.KeyDown += (s, e) =>
            {
                if (e.Key == System.Windows.Input.Key.Enter)
                {
                    this.Result = DialogButtonResult.EnterPressed;
                    this.DialogResult = true;
                }
            };

            // Closed by its caller's code with an accepting result (a double-clicked choice): the OK result.
            this.Closing += (s, e) =>
            {
                if (this.DialogResult == true && this.Result == DialogButtonResult.None)
                {
                    this.Result = DialogButtonResult.Ok;
                }
            };

            panel.Children.Add(buttons);
            panel.Children.Add(new ContentControl { Content = information.CustomContent ?? information.Instruction });
            this.Content = panel;
        }

        private static DialogInformation TitleAndButtons(string title, Button button)
        {
            var information = new DialogInformation { Title = title };
            information.AddButtonItem(new DialogButtonItem { Caption = "OK", Result = DialogButtonResult.Ok });
            if (button == Button.OkCancel)
            {
                information.AddButtonItem(new DialogButtonItem { Caption = "Cancel", Result = DialogButtonResult.Cancel });
            }

            return information;
        }

        /// <summary>
        /// Gets the result of the button that closed the window (OK when the caller's code closed it accepting).
        /// </summary>
        public DialogButtonResult Result { get; private set; }
    }
}
