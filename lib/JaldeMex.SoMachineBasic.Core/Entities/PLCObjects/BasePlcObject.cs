namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// An object of the controller's memory: its address, its symbol and its comment.
    /// </summary>
    public abstract class BasePlcObject : EntityBase
    {
        private string _address;
        private string _symbol;
        private string _comment;

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        public string Address
        {
            get { return this._address; }
            set { this.SetValue(ref this._address, value, "Address"); }
        }

        /// <summary>
        /// Gets or sets the symbol.
        /// </summary>
        public string Symbol
        {
            get { return this._symbol; }
            set { this.SetValue(ref this._symbol, value, "Symbol"); }
        }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        public string Comment
        {
            get { return this._comment; }
            set { this.SetValue(ref this._comment, value, "Comment"); }
        }
    }
}
