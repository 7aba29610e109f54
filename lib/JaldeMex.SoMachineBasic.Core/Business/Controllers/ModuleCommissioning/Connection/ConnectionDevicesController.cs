using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection
{
    /// <summary>
    /// The devices that can be connected: found on USB and Ethernet, typed by IP address or
    /// configured behind a modem; and the one selected.
    /// </summary>
    public class ConnectionDevicesController : EntityBase
    {
        private readonly ConnectionController _owner;
        private ConnectedDeviceViewModel _selectedDevice;
        private string _manualIpAddress;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionDevicesController"/> class.
        /// </summary>
        public ConnectionDevicesController(ConnectionController owner)
        {
            this._owner = owner;
            this.ConnectionViewModel = new ConnectionViewModel();
        }

        /// <summary>Gets the connection modes and devices.</summary>
        public ConnectionViewModel ConnectionViewModel { get; private set; }

        /// <summary>Gets or sets the device selected for the connection.</summary>
        public ConnectedDeviceViewModel SelectedDevice
        {
            get { return this._selectedDevice; }
            set { this.SetValue(ref this._selectedDevice, value, "SelectedDevice"); }
        }

        /// <summary>Gets or sets the IP address typed to add a device.</summary>
        public string ManualIpAddress
        {
            get { return this._manualIpAddress; }
            set { this.SetValue(ref this._manualIpAddress, value, "ManualIpAddress"); }
        }

        /// <summary>
        /// Lists again the devices found on USB and Ethernet: those still found stay as they are,
        /// those gone go, the new ones are added. Typed and modem devices stay.
        /// </summary>
        public void RefreshDevices()
        {
            var provider = ConnectionPollingService.Instance.DeviceProvider;
            var devices = this.ConnectionViewModel.DevicesViewModel;
            var usb = provider != null ? provider.Discover(ConnectionModes.Usb) : new Dictionary<string, IPlcDevice>();
            var ethernet = provider != null ? provider.Discover(ConnectionModes.Ethernet) : new Dictionary<string, IPlcDevice>();
            foreach (var gone in devices.UsbDevices.Where(d => !usb.ContainsKey(d.Address)).ToList())
            {
                devices.UsbDevices.Remove(gone);
            }

            foreach (var gone in devices.EthernetDevices.Where(d => !d.IsManuallyAdded && !ethernet.ContainsKey(d.Address)).ToList())
            {
                devices.EthernetDevices.Remove(gone);
            }

            foreach (var found in usb.Where(f => devices.UsbDevices.All(d => d.Address != f.Key)))
            {
                devices.UsbDevices.Add(new ConnectedDeviceViewModel(ConnectionModes.Usb, found.Key, found.Value));
            }

            foreach (var found in ethernet.Where(f => devices.EthernetDevices.All(d => d.Address != f.Key)))
            {
                devices.EthernetDevices.Add(new NetworkDeviceViewModel(found.Key, found.Value, false));
            }

            if (this._selectedDevice != null && !this.AllDevices().Contains(this._selectedDevice))
            {
                this.SelectedDevice = null;
            }
        }

        /// <summary>
        /// Selects the first device of the selected connection mode when none is selected.
        /// </summary>
        public void SetDefaultSelectedDevice()
        {
            this.RefreshDevices();
            if (this._selectedDevice == null)
            {
                this.SelectedDevice = this.ConnectionViewModel.Devices.OfType<ConnectedDeviceViewModel>().FirstOrDefault();
            }
        }

        /// <summary>
        /// Tells whether the typed IP address is a valid IPv4 address not listed yet.
        /// </summary>
        public bool CanAddManualDevice()
        {
            IPAddress address;
            return IPAddress.TryParse(this._manualIpAddress ?? string.Empty, out address)
                && address.AddressFamily == AddressFamily.InterNetwork
                && this._manualIpAddress.Count(c => c == '.') == 3
                && this.ConnectionViewModel.DevicesViewModel.EthernetDevices.All(d => d.Address != address.ToString());
        }

        /// <summary>
        /// Adds the typed IP address to the Ethernet devices and selects it.
        /// </summary>
        public void AddManualDevice()
        {
            var device = new NetworkDeviceViewModel(IPAddress.Parse(this._manualIpAddress).ToString(), null, true);
            this.ConnectionViewModel.DevicesViewModel.EthernetDevices.Add(device);
            this.ConnectionViewModel.SelectedConnectionMode = ConnectionModes.Ethernet;
            this.SelectedDevice = device;
            this.ManualIpAddress = string.Empty;
        }

        /// <summary>
        /// Adds a modem device, or replaces the settings of one, and selects it.
        /// </summary>
        public void ApplyModem(ModemDeviceViewModel modem, string modemName, string modemCommand)
        {
            if (modem == null)
            {
                modem = new ModemDeviceViewModel(modemName, modemCommand);
                this.ConnectionViewModel.DevicesViewModel.ModemDevices.Add(modem);
            }
            else
            {
                modem.Name = modemName;
                modem.Address = modemCommand;
            }

            this.SelectedDevice = modem;
            this.CloseSerialLineConfiguration();
        }

        /// <summary>
        /// Closes the serial line configuration window.
        /// </summary>
        public void CloseSerialLineConfiguration()
        {
            if (this._owner != null && this._owner.AttachedView != null)
            {
                this._owner.AttachedView.CloseSerialLineConfigurationWindow();
            }
        }

        private IEnumerable<ConnectedDeviceViewModel> AllDevices()
        {
            var devices = this.ConnectionViewModel.DevicesViewModel;
            return devices.UsbDevices.Concat(devices.EthernetDevices).Concat(devices.ModemDevices);
        }
    }
}
