/*
 * A tool-window control for IP address setup that closes its owning window when the connection to
 * the chosen device is lost. It watches the ConnectionPresenter's ConnectionDevicesController for
 * SelectedDevice changes, comparing against a snapshot of the selection taken when the presenter
 * arrived through DataContext. Subscriptions are dropped when the apply button is clicked, when
 * the owner starts closing, or when the lost-connection case fires.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;

    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;

    /// <summary>
    /// Interaction logic for IpAddressConfiguration.xaml
    /// </summary>
    public partial class IpAddressConfiguration : UserControl
    {
        /// <summary>
        /// Owner of tool window.
        /// </summary>
        private readonly Window _owner;

        /// <summary>
        /// The presenter.
        /// </summary>
        private ConnectionPresenter _presenter;

        /// <summary>
        /// The selected ConnectedDeviceViewModel.
        /// </summary>
        private ConnectedDeviceViewModel _selectedDevice;

        /// <summary>
        /// Initializes a new instance of the <see cref="IpAddressConfiguration"/> class.
        /// </summary>
        /// <param name="owner">The window that owns this tool window.</param>
        public IpAddressConfiguration(Window owner)
        {
            this.InitializeComponent();
            // The presenter is expected through DataContext, and IpAddressDataContextChanged picks
            // it up whenever it is set.
            this.DataContextChanged += this.IpAddressDataContextChanged;

            this._owner = owner;

            // Owner must not be null here; its Closing event is used to drop every subscription
            // when the window goes away.
            this._owner.Closing += this.OwnerClosing;            
        }

        /// <summary>
        /// Changes event handler when the ConnectionPresenter is changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void IpAddressDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {            
            // A DataContext that is not a ConnectionPresenter is ignored, keeping any earlier
            // presenter and its subscription.
            var presenter = this.DataContext as ConnectionPresenter;        

            if (presenter != null)
            {
                if (this._presenter != null)
                {
                    // The old presenter's handler is removed first so a changed DataContext never
                    // leaves two controllers feeding this control.
                    this._presenter.ConnectionDevicesController.PropertyChanged -= this.OnConnectionDevicesPropertyChanged;
                }

                this._presenter = presenter;
                // The selection at hookup time becomes the reference the change handler compares
                // against.
                this._selectedDevice = this._presenter.ConnectionDevicesController.SelectedDevice;
                this._presenter.ConnectionDevicesController.PropertyChanged += this.OnConnectionDevicesPropertyChanged;                
            }
        }

        /// <summary>
        /// Matches selected device when a device changes the selected device.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnConnectionDevicesPropertyChanged(object sender, PropertyChangedEventArgs e)
        {                  
            if (e.PropertyName == "SelectedDevice")
            {
                var selectedDeviceNetworkModule = this._selectedDevice as NetworkDeviceViewModel;
                var newSelectedDeviceNetworkModule = this._presenter.ConnectionDevicesController.SelectedDevice as NetworkDeviceViewModel;

                // Two cases count as a lost connection: nothing is selected any more, or both the
                // stored and the new selection are manually added network devices with the same
                // MAC address, compared with the invariant culture so case matters.
                bool isInvalidSelection = this._presenter.ConnectionDevicesController.SelectedDevice == null;
                bool isAddedManualDevice = !isInvalidSelection &&
                                           selectedDeviceNetworkModule != null &&
                                           selectedDeviceNetworkModule.IsManuallyAdded &&
                                           newSelectedDeviceNetworkModule != null &&
                                           newSelectedDeviceNetworkModule.IsManuallyAdded &&
                                           string.Equals(
                                                          newSelectedDeviceNetworkModule.MacAddress,
                                                          selectedDeviceNetworkModule.MacAddress,
                                                          StringComparison.InvariantCulture);

                if (isInvalidSelection || isAddedManualDevice)
                {
                    // The handler unhooks itself before closing so no further selection changes
                    // reach a window being torn down.
                    this._presenter.ConnectionDevicesController.PropertyChanged -= this.OnConnectionDevicesPropertyChanged;

                    if (this._presenter.AttachedView != null)
                    {
                        this._presenter.AttachedView.Display(LocalizationResources.ConnectionLost, LocalizationResources.headerLostConnection, InformationLevel.Warning);
                    }

                    // The snapshot is only refreshed on this path; other selection changes leave
                    // the earlier device as the reference.
                    this._selectedDevice = this._presenter.ConnectionDevicesController.SelectedDevice;
                    // Closing the owner raises Closing, which runs OwnerClosing and Unsubscribe;
                    // removing the already removed handler there has no effect.
                    this._owner.Close();
                }
            }
        }

        /// <summary>
        /// Tool window is closing event. Unsubscribe from events.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void OwnerClosing(object sender, CancelEventArgs e)
        {
            this.Unsubscribe();
        }

        /// <summary>
        /// Fires the ApplyClick event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            this.Unsubscribe();
            // Unsubscribe detaches OwnerClosing before Close, so the closing handler does not run
            // a second time for this close.
            this._owner.Close();
        }

        /// <summary>
        /// Unsbuscribes from the events.
        /// </summary>
        private void Unsubscribe()
        {
            // The presenter check covers the case where no ConnectionPresenter ever arrived
            // through DataContext.
            if (this._presenter != null)
            {
                this._presenter.ConnectionDevicesController.PropertyChanged -= this.OnConnectionDevicesPropertyChanged;
            }

            if (this._owner != null)
        {
                this._owner.Closing -= this.OwnerClosing;
            }
        }
    }
}
