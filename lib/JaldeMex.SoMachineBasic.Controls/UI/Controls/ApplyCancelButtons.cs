using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    /// <summary>
    /// The Apply and Cancel buttons of a configuration view, raising ApplyButtonClick and CancelButtonClick.
    /// </summary>
    public class ApplyCancelButtons : StackPanel
    {
        /// <summary>
        /// The event raised by the Apply button.
        /// </summary>
        public static readonly RoutedEvent ApplyButtonClickEvent = EventManager.RegisterRoutedEvent(
            "ApplyButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ApplyCancelButtons));

        /// <summary>
        /// The event raised by the Cancel button.
        /// </summary>
        public static readonly RoutedEvent CancelButtonClickEvent = EventManager.RegisterRoutedEvent(
            "CancelButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ApplyCancelButtons));

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplyCancelButtons"/> class.
        /// </summary>
        public ApplyCancelButtons()
        {
            this.Orientation = Orientation.Horizontal;
            this.HorizontalAlignment = HorizontalAlignment.Right;
            var apply = new Button { Content = LocalizationResources.lblApply, Margin = new Thickness(4), MinWidth = 75 };
            var cancel = new Button { Content = LocalizationResources.lblCancel, Margin = new Thickness(4), MinWidth = 75 };
            apply.Click += (s, e) => this.RaiseEvent(new RoutedEventArgs(ApplyButtonClickEvent, this));
            cancel.Click += (s, e) => this.RaiseEvent(new RoutedEventArgs(CancelButtonClickEvent, this));
            this.Children.Add(apply);
            this.Children.Add(cancel);
        }

        /// <summary>
        /// Occurs when the Apply button is clicked.
        /// </summary>
        public event RoutedEventHandler ApplyButtonClick
        {
            add { this.AddHandler(ApplyButtonClickEvent, value); }
            remove { this.RemoveHandler(ApplyButtonClickEvent, value); }
        }

        /// <summary>
        /// Occurs when the Cancel button is clicked.
        /// </summary>
        public event RoutedEventHandler CancelButtonClick
        {
            add { this.AddHandler(CancelButtonClickEvent, value); }
            remove { this.RemoveHandler(CancelButtonClickEvent, value); }
        }
    }
}
