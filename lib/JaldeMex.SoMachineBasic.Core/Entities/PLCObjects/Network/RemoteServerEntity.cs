namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network
{
    /// <summary>
    /// A Modbus TCP server the controller talks to.
    /// </summary>
    public class RemoteServerEntity : EntityBase
    {
        private string _ipAddress = "0.0.0.0";
        private int _unitId = 255;

        /// <summary>
        /// Gets or sets its address.
        /// </summary>
        public string IpAddress
        {
            get { return this._ipAddress; }
            set { this.SetValue(ref this._ipAddress, value, "IpAddress"); }
        }

        /// <summary>
        /// Gets or sets its unit identifier.
        /// </summary>
        public int UnitId
        {
            get { return this._unitId; }
            set { this.SetValue(ref this._unitId, value, "UnitId"); }
        }
    }
}
