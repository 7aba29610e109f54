namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>
    /// The settings of a serial line: its physical settings and its protocol.
    /// </summary>
    public class SerialLineEntity : EntityBase
    {
        private Protocol _protocol;
        private int _baudrate = 19200;
        private Parity _parity = Parity.Even;
        private int _dataBits = 8;
        private int _stopBits = 1;
        private int _slaveAddress = 1;
        private int _responseTimeout = 10;

        /// <summary>
        /// Gets the channels of the Modbus I/O scanner on the line.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<IoScannerChannel> IoScannerChannels { get; } = new System.Collections.ObjectModel.ObservableCollection<IoScannerChannel>();

        /// <summary>
        /// Gets or sets the protocol.
        /// </summary>
        public Protocol Protocol
        {
            get { return this._protocol; }
            set { this.SetValue(ref this._protocol, value, "Protocol"); }
        }

        /// <summary>
        /// Gets or sets the speed in bit/s.
        /// </summary>
        public int Baudrate
        {
            get { return this._baudrate; }
            set { this.SetValue(ref this._baudrate, value, "Baudrate"); }
        }

        /// <summary>
        /// Gets or sets the parity.
        /// </summary>
        public Parity Parity
        {
            get { return this._parity; }
            set { this.SetValue(ref this._parity, value, "Parity"); }
        }

        /// <summary>
        /// Gets or sets the data bits.
        /// </summary>
        public int DataBits
        {
            get { return this._dataBits; }
            set { this.SetValue(ref this._dataBits, value, "DataBits"); }
        }

        /// <summary>
        /// Gets or sets the stop bits.
        /// </summary>
        public int StopBits
        {
            get { return this._stopBits; }
            set { this.SetValue(ref this._stopBits, value, "StopBits"); }
        }

        /// <summary>
        /// Gets or sets the Modbus address of the controller on the line.
        /// </summary>
        public int SlaveAddress
        {
            get { return this._slaveAddress; }
            set { this.SetValue(ref this._slaveAddress, value, "SlaveAddress"); }
        }

        /// <summary>
        /// Gets or sets the response timeout, in steps of 100 ms.
        /// </summary>
        public int ResponseTimeout
        {
            get { return this._responseTimeout; }
            set { this.SetValue(ref this._responseTimeout, value, "ResponseTimeout"); }
        }
    }
}
