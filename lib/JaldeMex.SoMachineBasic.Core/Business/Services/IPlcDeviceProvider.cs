using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services
{
    /// <summary>
    /// Finds the controllers that can be reached.
    /// </summary>
    public interface IPlcDeviceProvider
    {
        /// <summary>
        /// Lists the controllers found through a connection mode, by the address they answer at.
        /// </summary>
        IDictionary<string, IPlcDevice> Discover(ConnectionModes mode);

        /// <summary>
        /// Opens a controller at an address, null when none answers there.
        /// </summary>
        IPlcDevice Open(ConnectionModes mode, string address);
    }
}
