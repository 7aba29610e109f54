using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    /// <summary>
    /// The Apply and Cancel buttons of a configuration form: each raises its click event, then runs its command.
    /// </summary>
    public class ApplyCancelButtons : StackPanel
    {
        /// <summary>Identifies the <see cref="ApplyCommand"/> property.</summary>
        public static readonly DependencyProperty ApplyCommandProperty = DependencyProperty.Register("ApplyCommand", typeof(ICommand), typeof(ApplyCancelButtons));

        /// <summary>Identifies the <see cref="CancelCommand"/> property.</summary>
        public static readonly DependencyProperty CancelCommandProperty = DependencyProperty.Register("CancelCommand", typeof(ICommand), typeof(ApplyCancelButtons));

        /// <summary>Identifies the <see cref="ApplyButtonClick"/> event.</summary>
        public static readonly RoutedEvent ApplyButtonClickEvent = EventManager.RegisterRoutedEvent("ApplyButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ApplyCancelButtons));

        /// <summary>Identifies the <see cref="CancelButtonClick"/> event.</summary>
        public static readonly RoutedEvent CancelButtonClickEvent = EventManager.RegisterRoutedEvent("CancelButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ApplyCancelButtons));

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplyCancelButtons"/> class.
        /// </summary>
        public ApplyCancelButtons()
        {
            this.Orientation = Orientation.Horizontal;
            this.HorizontalAlignment = HorizontalAlignment.Right;
            this.Children.Add(this.MakeButton("Apply", ApplyCommandProperty, ApplyButtonClickEvent));
            this.Children.Add(this.MakeButton("Cancel", CancelCommandProperty, CancelButtonClickEvent));
        }

        /// <summary>Occurs when Apply is clicked, before its command runs.</summary>
        public event RoutedEventHandler ApplyButtonClick
        {
            add { this.AddHandler(ApplyButtonClickEvent, value); }
            remove { this.RemoveHandler(ApplyButtonClickEvent, value); }
        }

        /// <summary>Occurs when Cancel is clicked, before its command runs.</summary>
        public event RoutedEventHandler CancelButtonClick
        {
            add { this.AddHandler(CancelButtonClickEvent, value); }
            remove { this.RemoveHandler(CancelButtonClickEvent, value); }
        }

        /// <summary>Gets or sets the command Apply runs.</summary>
        public ICommand ApplyCommand
        {
            get { return (ICommand)this.GetValue(ApplyCommandProperty); }
            set { this.SetValue(ApplyCommandProperty, value); }
        }

        /// <summary>Gets or sets the command Cancel runs.</summary>
        public ICommand CancelCommand
        {
            get { return (ICommand)this.GetValue(CancelCommandProperty); }
            set { this.SetValue(CancelCommandProperty, value); }
        }

        private Button MakeButton(string caption, DependencyProperty command, RoutedEvent click)
        {
            var button = new Button { Content = caption, MinWidth = 75, Margin = new Thickness(4) };
            button.SetBinding(Button.CommandProperty, new Binding(command.Name) { Source = this });
            button.Click += (s, e) => this.RaiseEvent(new RoutedEventArgs(click, this));
            return button;
        }
    }
}
