using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel
{
    /// <summary>
    /// The devices found, by connection mode.
    /// </summary>
    public class DevicesViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DevicesViewModel"/> class.
        /// </summary>
        public DevicesViewModel()
        {
            this.UsbDevices = new ObservableCollection<ConnectedDeviceViewModel>();
            this.EthernetDevices = new ObservableCollection<NetworkDeviceViewModel>();
            this.ModemDevices = new ObservableCollection<ModemDeviceViewModel>();
        }

        /// <summary>Gets the devices on USB.</summary>
        public ObservableCollection<ConnectedDeviceViewModel> UsbDevices { get; private set; }

        /// <summary>Gets the devices on Ethernet.</summary>
        public ObservableCollection<NetworkDeviceViewModel> EthernetDevices { get; private set; }

        /// <summary>Gets the devices configured behind a modem.</summary>
        public ObservableCollection<ModemDeviceViewModel> ModemDevices { get; private set; }
    }
}
