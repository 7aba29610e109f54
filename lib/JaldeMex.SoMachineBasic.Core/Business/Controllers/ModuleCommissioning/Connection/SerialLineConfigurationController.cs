using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection
{
    /// <summary>
    /// Edits the modem through which a controller is reached on the serial line: a new one, or
    /// the one given.
    /// </summary>
    public class SerialLineConfigurationController : BaseController<ICommonView>
    {
        private readonly ConnectionDevicesController _devicesController;
        private readonly ModemDeviceViewModel _modem;
        private string _modemName;
        private string _modemCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialLineConfigurationController"/> class for a new modem.
        /// </summary>
        public SerialLineConfigurationController(ConnectionDevicesController devicesController)
            : this(null, devicesController)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialLineConfigurationController"/> class for a modem.
        /// </summary>
        public SerialLineConfigurationController(ModemDeviceViewModel modemDeviceViewModel, ConnectionDevicesController devicesController)
        {
            this._devicesController = devicesController;
            this._modem = modemDeviceViewModel;
            if (modemDeviceViewModel != null)
            {
                this._modemName = modemDeviceViewModel.Name;
                this._modemCommand = modemDeviceViewModel.Address;
            }
        }

        /// <summary>Gets or sets the name of the modem.</summary>
        public string ModemName
        {
            get { return this._modemName; }
            set { this._modemName = value; this.RaisePropertyChanged("ModemName"); }
        }

        /// <summary>Gets or sets the command the modem dials.</summary>
        public string ModemCommand
        {
            get { return this._modemCommand; }
            set { this._modemCommand = value; this.RaisePropertyChanged("ModemCommand"); }
        }

        /// <summary>Tells whether the modem has a name and a command.</summary>
        public bool ApplyAllCommandCanExcecute()
        {
            return !string.IsNullOrWhiteSpace(this._modemName) && !string.IsNullOrWhiteSpace(this._modemCommand);
        }

        /// <summary>Keeps the modem settings and closes the window.</summary>
        public void ApplyAllCommandExcecute()
        {
            this._devicesController.ApplyModem(this._modem, this._modemName.Trim(), this._modemCommand.Trim());
        }

        /// <summary>The window can always be left.</summary>
        public bool CancelAllCommandCanExcecute()
        {
            return true;
        }

        /// <summary>Closes the window, leaving the modems as they were.</summary>
        public void CancelAllCommandExecute()
        {
            this._devicesController.CloseSerialLineConfiguration();
        }
    }
}
