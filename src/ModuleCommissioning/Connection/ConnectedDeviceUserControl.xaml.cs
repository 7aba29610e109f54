/*
 * Code-behind for the connected-device panel. On each load it takes the connection presenter from
 * its data context and subscribes once to selection changes on that presenter's device controller.
 * Unless a simulator run is active, it also asks that controller to pick its default device.
 * Whenever the selected device is a network device in the Ethernet list, the IP list box scrolls
 * to it.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection
{
    /// <summary>
    /// Interaction logic for ConnectedDeviceUserControl.xaml
    /// </summary>
    public partial class ConnectedDeviceUserControl
    {
        #region Fields

        /// <summary>
        /// Captured on the first load that finds a presenter and kept afterwards, so the selection
        /// handler is attached only once.
        /// </summary>
        private ConnectionPresenter _presenter;

        #endregion

        #region Constructors

        public ConnectedDeviceUserControl()
        {
            InitializeComponent();

            Loaded += OnLoad;
        }

        #endregion

        #region Methods

        private void ScrollInEthernetDeviceList()
        {
            // Scrolls only when the selection is a network device that is actually in the Ethernet
            // list. Other device kinds and devices outside that list are left where they are.
            if (_presenter != null
                && _presenter.ConnectionDevicesController.SelectedDevice != null
                && _presenter.ConnectionDevicesController.SelectedDevice is NetworkDeviceViewModel
                && _presenter.ConnectionDevicesController.ConnectionViewModel.DevicesViewModel.EthernetDevices.Contains((NetworkDeviceViewModel)_presenter.ConnectionDevicesController.SelectedDevice))
            {
                ipListBox.ScrollIntoView(_presenter.ConnectionDevicesController.SelectedDevice);
            }
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            var presenter = DataContext as ConnectionPresenter;

            if (presenter != null)
            {
                // WPF can raise Loaded more than once, for example when the control is added to
                // the visual tree again. This guard keeps a single PropertyChanged handler.
                if (_presenter == null)
                {
                    _presenter = presenter;
                    _presenter.ConnectionDevicesController.PropertyChanged += (s, a) =>
                    {
                        if (a.PropertyName == "SelectedDevice")
                        {
                            ScrollInEthernetDeviceList();
                        }
                    };
                }
                // The default selection runs on every load but is skipped while the simulator is
                // launched.
                if (!_presenter.ApplicationContext.IsSimuLaunched)
                {
                    presenter.ConnectionDevicesController.SetDefaultSelectedDevice();
                }
            }
        }

        #endregion
    }
}
