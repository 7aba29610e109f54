namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// An object of the controller as the monitoring sees it: its address, symbol and comment, and
    /// its value last read from the controller (null until read).
    /// </summary>
    public class MonitoredObject : EntityBase
    {
        private string _symbol = string.Empty;
        private string _comment = string.Empty;
        private int? _value;

        public MonitoredObject(PlcAddress address)
        {
            this.Address = address;
        }

        /// <summary>Gets the address.</summary>
        public PlcAddress Address { get; private set; }

        /// <summary>Gets or sets the symbol.</summary>
        public string Symbol
        {
            get { return this._symbol; }
            set { this.SetValue(ref this._symbol, value, "Symbol"); }
        }

        /// <summary>Gets or sets the comment.</summary>
        public string Comment
        {
            get { return this._comment; }
            set { this.SetValue(ref this._comment, value, "Comment"); }
        }

        /// <summary>Gets or sets the value read from the controller (0 or 1 for a bit, the 16 bits of a word).</summary>
        public int? Value
        {
            get { return this._value; }
            set { this.SetValue(ref this._value, value, "Value"); }
        }
    }
}
