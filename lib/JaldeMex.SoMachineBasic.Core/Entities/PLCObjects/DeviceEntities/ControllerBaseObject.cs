using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// A device of the controller itself (CPU or cartridge), which may bring an additional serial line.
    /// </summary>
    public abstract class ControllerBaseObject : DeviceObject
    {
        private SerialLineConfiguration _additionalSerialLineConfiguration;
        private EthernetEntity _ethernetConfiguration;

        /// <summary>
        /// Gets or sets the configuration of the Ethernet port, null when the device has none.
        /// </summary>
        public EthernetEntity EthernetConfiguration
        {
            get { return this._ethernetConfiguration; }
            set { this.SetValue(ref this._ethernetConfiguration, value, "EthernetConfiguration"); }
        }

        /// <summary>
        /// Gets or sets the configuration of the additional serial line, null when the device has none.
        /// </summary>
        public SerialLineConfiguration AdditionalSerialLineConfiguration
        {
            get { return this._additionalSerialLineConfiguration; }
            set { this.SetValue(ref this._additionalSerialLineConfiguration, value, "AdditionalSerialLineConfiguration"); }
        }
    }
}
