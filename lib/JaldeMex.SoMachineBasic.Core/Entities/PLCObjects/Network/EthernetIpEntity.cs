namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network
{
    /// <summary>
    /// The EtherNet/IP server of the Ethernet port.
    /// </summary>
    public class EthernetIpEntity : EntityBase
    {
        private bool _enabled;

        /// <summary>
        /// Gets or sets a value indicating whether the server runs.
        /// </summary>
        public bool Enabled
        {
            get { return this._enabled; }
            set { this.SetValue(ref this._enabled, value, "Enabled"); }
        }
    }
}
