/*
 * Hosts the event assistant inside an owner window. It captures the presenter from the data
 * context, closes the owner on OK or Cancel, and reports validity from the content control's Tag.
 * The owner's Closing event is subscribed at construction and removed just before the buttons
 * close the window, so that handler does not run for those closes.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    using System.ComponentModel;
    using System.Windows;

    public partial class EventAssistant : INotifyPropertyChanged
    {
        #region private members 
        private readonly Window _owner;
        private DisplayEditorPresenter _presenter;
        #endregion

        public EventAssistant(Window owner)
        {
            InitializeComponent();
            this.DataContextChanged += EventAssistantDataContextChanged;

            _owner = owner;
            // Avoid registration to event if owner is null
            if (_owner != null)
            {
                _owner.Closing += OwnerClosing;
            }
        }

        private void EventAssistantDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any other data context leaves _presenter at its previous value rather than clearing
            // it.
            if (this.DataContext != null && this.DataContext is DisplayEditorPresenter)
            {
                _presenter = (DisplayEditorPresenter)this.DataContext;
            }
        }

        private void OwnerClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Closes the owner window
        /// </summary>
        /// <param name="sender">the button that has been clicked</param>
        /// <param name="e">the event itself</param>
        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            // With no owner window, OK and Cancel do nothing.
            if (_owner == null)
            {
                return;
            }

            _owner.Closing -= OwnerClosing;
            _owner.Close();
        }

        /// <summary>
        /// Closes the owner window
        /// </summary>
        /// <param name="sender">the button that has been clicked</param>
        /// <param name="e">the event itself</param>
        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            if (_owner == null)
            {
                return;
            }

            _owner.Closing -= OwnerClosing;
            _owner.Close();
        }

        /// <summary>
        /// Shows the assistant of the presenter's current event in a window over the main window.
        /// </summary>
        internal static void Show(DisplayEditorPresenter presenter)
        {
            if (presenter == null || presenter.CurrentEvent == null)
            {
                return;
            }

            var window = new Window
            {
                Owner = Application.Current.MainWindow,
                Title = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.Event,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            window.Content = new EventAssistant(window) { DataContext = presenter };
            window.ShowDialog();
        }

        public bool IsValid
        {
            get
            {
                // Tag is expected to hold a boxed bool; null reads as invalid, and any other type
                // makes the cast throw.
                return propertyCtrl.Tag != null ? (bool)propertyCtrl.Tag : false;
            }

            // The setter only raises PropertyChanged so bindings re-read the getter; the assigned
            // value itself is discarded.
            set 
            {
                var handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("IsValid"));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
