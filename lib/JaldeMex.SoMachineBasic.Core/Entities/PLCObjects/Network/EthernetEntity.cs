namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network
{
    /// <summary>
    /// The settings of the Ethernet port, with its EtherNet/IP and Modbus TCP servers.
    /// </summary>
    public class EthernetEntity : EntityBase
    {
        private IpMode _ipMode;
        private string _deviceName = string.Empty;
        private string _ipAddress = "0.0.0.0";
        private string _subnetMask = "255.255.255.0";
        private string _gateway = "0.0.0.0";

        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetEntity"/> class.
        /// </summary>
        public EthernetEntity()
        {
            this.EthernetIpEntity = new EthernetIpEntity();
            this.ModbusTcpSlave = new ModbusEntity();
        }

        /// <summary>Gets the EtherNet/IP server.</summary>
        public EthernetIpEntity EthernetIpEntity { get; }

        /// <summary>Gets the Modbus TCP server.</summary>
        public ModbusEntity ModbusTcpSlave { get; }

        /// <summary>
        /// Gets or sets how the port gets its address.
        /// </summary>
        public IpMode IpMode
        {
            get { return this._ipMode; }
            set { this.SetValue(ref this._ipMode, value, "IpMode"); }
        }

        /// <summary>
        /// Gets or sets the name of the controller on the network.
        /// </summary>
        public string DeviceName
        {
            get { return this._deviceName; }
            set { this.SetValue(ref this._deviceName, value, "DeviceName"); }
        }

        /// <summary>
        /// Gets or sets the fixed address.
        /// </summary>
        public string IpAddress
        {
            get { return this._ipAddress; }
            set { this.SetValue(ref this._ipAddress, value, "IpAddress"); }
        }

        /// <summary>
        /// Gets or sets the subnet mask.
        /// </summary>
        public string SubnetMask
        {
            get { return this._subnetMask; }
            set { this.SetValue(ref this._subnetMask, value, "SubnetMask"); }
        }

        /// <summary>
        /// Gets or sets the gateway.
        /// </summary>
        public string Gateway
        {
            get { return this._gateway; }
            set { this.SetValue(ref this._gateway, value, "Gateway"); }
        }
    }
}
