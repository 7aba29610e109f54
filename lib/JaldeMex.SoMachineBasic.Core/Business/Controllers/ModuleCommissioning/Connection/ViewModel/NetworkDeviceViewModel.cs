using JaldeMex.Automation.SoMachineBasic.Business.Services;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel
{
    /// <summary>
    /// A controller reached over Ethernet.
    /// </summary>
    public class NetworkDeviceViewModel : ConnectedDeviceViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkDeviceViewModel"/> class.
        /// </summary>
        public NetworkDeviceViewModel(string ipAddress, IPlcDevice device, bool isManuallyAdded)
            : base(ConnectionModes.Ethernet, ipAddress, device)
        {
            this.IsManuallyAdded = isManuallyAdded;
            this.MacAddress = device != null ? device.MacAddress : string.Empty;
        }

        /// <summary>Gets a value indicating whether the user typed the address.</summary>
        public bool IsManuallyAdded { get; private set; }

        /// <summary>Gets the MAC address, empty until the device answered.</summary>
        public string MacAddress { get; internal set; }
    }
}
