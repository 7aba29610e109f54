using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel
{
    /// <summary>
    /// A controller in the list of devices: how it is reached and the password typed for it.
    /// </summary>
    public class ConnectedDeviceViewModel : EntityBase
    {
        private string _name;
        private string _address;
        private string _userPassword;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectedDeviceViewModel"/> class.
        /// </summary>
        public ConnectedDeviceViewModel(ConnectionModes connectionMode, string address, IPlcDevice device)
        {
            this.ConnectionMode = connectionMode;
            this._address = address;
            this.Device = device;
            if (device != null)
            {
                this._name = device.Name;
                this.Reference = device.Reference;
            }
        }

        /// <summary>Gets the way the device is reached.</summary>
        public ConnectionModes ConnectionMode { get; private set; }

        /// <summary>Gets the device found, null until it is opened.</summary>
        public IPlcDevice Device { get; internal set; }

        /// <summary>Gets the catalog reference of the device's CPU.</summary>
        public string Reference { get; internal set; }

        /// <summary>Gets or sets the name of the device.</summary>
        public string Name
        {
            get { return this._name; }
            set { this.SetValue(ref this._name, value, "Name"); }
        }

        /// <summary>Gets or sets the address of the device.</summary>
        public string Address
        {
            get { return this._address; }
            set { this.SetValue(ref this._address, value, "Address"); }
        }

        /// <summary>Gets or sets the password typed to reach the device's application.</summary>
        public string UserPassword
        {
            get { return this._userPassword; }
            set { this.SetValue(ref this._userPassword, value, "UserPassword"); }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return string.IsNullOrEmpty(this.Name) ? this.Address : this.Name + " (" + this.Address + ")";
        }
    }
}
