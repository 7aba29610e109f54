// Stand-in for the search of controllers on USB and Ethernet: the one stand-in controller is
// found on USB and at the Ethernet address its setting gives (this machine), and opened only there.
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Services;

namespace JaldeMex.ControllerStandIn
{
    public class StandInControllerProvider : IPlcDeviceProvider
    {
        private readonly StandInController _controller;
        private readonly string _ethernetAddress;

        public StandInControllerProvider(StandInController controller, string ethernetAddress)
        {
            this._controller = controller;
            this._ethernetAddress = ethernetAddress;
        }

        public IDictionary<string, IPlcDevice> Discover(ConnectionModes mode)
        {
            var devices = new Dictionary<string, IPlcDevice>();
            if (mode == ConnectionModes.Usb)
            {
                devices.Add("USB", this._controller);
            }
            else if (mode == ConnectionModes.Ethernet)
            {
                devices.Add(this._ethernetAddress, this._controller);
            }

            return devices;
        }

        public IPlcDevice Open(ConnectionModes mode, string address)
        {
            IPlcDevice device;
            return this.Discover(mode).TryGetValue(address ?? string.Empty, out device) ? device : null;
        }
    }
}
