namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>
    /// A channel of the Modbus I/O scanner: the registers of a slave it reads or writes, and how often.
    /// </summary>
    public class IoScannerChannel : EntityBase
    {
        private string _name = string.Empty;
        private int _slaveAddress = 1;
        private int _functionCode = 3;
        private int _offset;
        private int _length = 1;
        private int _repetitionRate = 100;

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name
        {
            get { return this._name; }
            set { this.SetValue(ref this._name, value, "Name"); }
        }

        /// <summary>
        /// Gets or sets the Modbus address of the slave.
        /// </summary>
        public int SlaveAddress
        {
            get { return this._slaveAddress; }
            set { this.SetValue(ref this._slaveAddress, value, "SlaveAddress"); }
        }

        /// <summary>
        /// Gets or sets the Modbus function (3 read, 16 write, ...).
        /// </summary>
        public int FunctionCode
        {
            get { return this._functionCode; }
            set { this.SetValue(ref this._functionCode, value, "FunctionCode"); }
        }

        /// <summary>
        /// Gets or sets the first register.
        /// </summary>
        public int Offset
        {
            get { return this._offset; }
            set { this.SetValue(ref this._offset, value, "Offset"); }
        }

        /// <summary>
        /// Gets or sets the number of registers.
        /// </summary>
        public int Length
        {
            get { return this._length; }
            set { this.SetValue(ref this._length, value, "Length"); }
        }

        /// <summary>
        /// Gets or sets the repetition rate in ms.
        /// </summary>
        public int RepetitionRate
        {
            get { return this._repetitionRate; }
            set { this.SetValue(ref this._repetitionRate, value, "RepetitionRate"); }
        }
    }
}
