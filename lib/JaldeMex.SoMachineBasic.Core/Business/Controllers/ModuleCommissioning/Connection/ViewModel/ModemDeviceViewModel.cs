using JaldeMex.Automation.SoMachineBasic.Business.Services;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel
{
    /// <summary>
    /// A controller reached through a modem on the serial line: the address is the modem command
    /// (the number dialled).
    /// </summary>
    public class ModemDeviceViewModel : ConnectedDeviceViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModemDeviceViewModel"/> class.
        /// </summary>
        public ModemDeviceViewModel(string modemName, string modemCommand)
            : base(ConnectionModes.Modem, modemCommand, null)
        {
            this.Name = modemName;
        }
    }
}
