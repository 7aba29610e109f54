namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Common;
    using Presenters.SharedPresenters;
    using Resources;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
    using UserNotification = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

    /// <summary>
    /// Interaction logic for ConnectionModeUserControl.xaml
    /// </summary>
    public partial class ConnectionModeUserControl 
    {
        /// <summary>
        /// The max width configuration
        /// </summary>
        public static readonly DependencyProperty MaxWidthConfProperty
            = DependencyProperty.Register("MaxWidthConf", typeof(int), typeof(ConnectionModeUserControl));

        /// <summary>
        /// The is commissioning view property
        /// </summary>
        public static readonly DependencyProperty IsCommissioningViewProperty =
            DependencyProperty.Register("IsCommissioningView", typeof(bool), typeof(ConnectionModeUserControl));

        /// <summary>
        /// The _presenter
        /// </summary>
        private ConnectionPresenter _presenter;

        /// <summary>
        /// Gets or sets the maximum width conf.
        /// </summary>
        /// <value>
        /// The maximum width conf.
        /// </value>
        public int MaxWidthConf
        {
            get { return (int)this.GetValue(MaxWidthConfProperty); }
            set { this.SetValue(MaxWidthConfProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is commissioning view].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is commissioning view]; otherwise, <c>false</c>.
        /// </value>
        public bool IsCommissioningView
        {
            get { return (bool)this.GetValue(IsCommissioningViewProperty); }
            set { this.SetValue(IsCommissioningViewProperty, value); }
        }

        /// <summary>
        /// Gets the connection presenter.
        /// </summary>
        /// <value>
        /// The connection presenter.
        /// </value>
        public ConnectionPresenter ConnectionPresenter
        {
            get { return this._presenter; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionModeUserControl"/> class.
        /// </summary>
        public ConnectionModeUserControl()
        {
            this.InitializeComponent();
            this.UserPasswordBox.PasswordChanged += this.UserPasswordChanged;
            this.DataContextChanged += this.OnDataContextChanged;
        }

        /// <summary>
        /// Called when [data context changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.UserPasswordBox.Width = this.IsCommissioningView ? 200 : 80;

            if (this._presenter != null)
            {
                this._presenter.ConnectStarted -= this.OnConnectStarted;
            }

            this._presenter = this.DataContext as ConnectionPresenter;

            if (this._presenter != null)
            {
                if (!string.IsNullOrEmpty(this._presenter.UserPassword) &&
                    string.IsNullOrEmpty(this.UserPasswordBox.Password))
                {
                    this._presenter.VersioningController.IsPasswordUnlocked = false;
                }

                this._presenter.ConnectStarted += this.OnConnectStarted;
            }
        }

        /// <summary>
        /// Called when [connect started].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnConnectStarted(object sender, System.EventArgs e)
        {
            this.UserPasswordBox.Password = string.Empty;

            IInputElement focused = Keyboard.FocusedElement;

            if (focused != null)
            {
                DependencyObject topmost = FocusManager.GetFocusScope((DependencyObject)focused);
                FocusManager.SetFocusedElement(topmost, null);
            }
        }

        /// <summary>
        /// Handles the PasswordChanged event of the UserPasswordBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void UserPasswordChanged(object sender, RoutedEventArgs e)
        {
            ConnectionPresenter presenter = this.DataContext as ConnectionPresenter;
            PasswordBox passwordControl = sender as PasswordBox;

            if (passwordControl != null && presenter != null && presenter.ConnectionDevicesController.SelectedDevice != null)
            {
                presenter.ConnectionDevicesController.SelectedDevice.UserPassword = passwordControl.Password;
            }
        }

        /// <summary>
        /// Configurations the hyperlink_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ConfigurationHyperlink_Click(object sender, RoutedEventArgs e)
        {
            if (this._presenter != null && this._presenter.MainController != null && this._presenter.MainController.AttachedView != null)
            {
                this._presenter.MainController.AttachedView.NavigateToConfigErrorWindow();
            }
        }

        /// <summary>
        /// Programs the hyperlink_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ProgramHyperlink_Click(object sender, RoutedEventArgs e)
        {
            if (this._presenter != null && this._presenter.MainController != null && this._presenter.MainController.AttachedView != null)
            {
                this._presenter.MainController.AttachedView.NavigateToSoftwareErrorWindow();
            }
        }

        /// <summary>
        /// Handles the Click event of the DisplayHyperlink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void DisplayHyperlink_Click(object sender, RoutedEventArgs e)
        {
            if (this._presenter != null && this._presenter.MainController != null && this._presenter.MainController.AttachedView != null)
            {
                this._presenter.MainController.AttachedView.NavigateToDisplayErrorWindow();
            }
        }

        /// <summary>
        /// Handles the Click event of the ManagementHyperlink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void ManagementHyperlink_Click(object sender, RoutedEventArgs e)
        {
            if (this._presenter != null && this._presenter.MainController != null && this._presenter.MainController.AttachedView != null)
            {
                this._presenter.MainController.AttachedView.NavigateToSoftwareManagementLevelWindow();
            }
        }

        /// <summary>
        /// Updates the firmware.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void UpdateFirmware(object sender, RoutedEventArgs e)
        {
            if (this.ConnectionPresenter.DisconnectCommandCanExecute())
            {
                UserNotification.QuestionResponses questionResponses =
                this.ConnectionPresenter.AttachedView.Ask(
                    LocalizationResources.DisconnectionPopupMessage,
                    LocalizationResources.QuestionMessageTitle,
                    UserNotification.InformationLevel.Question,
                    UserNotification.QuestionResponses.Yes | UserNotification.QuestionResponses.No);

                if (questionResponses == UserNotification.QuestionResponses.Yes)
                {
                    if (this.ConnectionPresenter.MainController.AttachedView.IsStartPageShown)
                    {
                        this.ConnectionPresenter.MainController.AttachedView.HideStartPage();
                        this.ConnectionPresenter.MainController.AttachedView.NavigateToCommissioningWindow();
                    }

                    this.ConnectionPresenter.DisconnectCommandExecute(firmwareUpdate:false, postActionToExecuteWhenDisconnect: () =>
                    {
                        if (!this.ConnectionPresenter.ApplicationContext.IsConnected)
                        {
                            Presenters.Common.PresenterHelper.Publish<Events.Commissioning.CommissioningTreeSelectionChangeEvent, Events.Commissioning.CommissioningTreeSelectionChangeEventArgs>(new Events.Commissioning.CommissioningTreeSelectionChangeEventArgs()
                                {
                                    CommissioningTreeItemType = Events.Commissioning.CommissioningTreeItemType.FirmwareUpdate,
                                    RunFirmwareUpdate = true
                                });
                        }
                    });
                }
            }
        }
    }
}
