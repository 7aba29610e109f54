namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// A symbol of the program: the name and the comment given to an object address.
    /// </summary>
    public class SymbolEntity : EntityBase
    {
        private string _address = string.Empty;
        private string _symbol = string.Empty;
        private string _comment = string.Empty;

        /// <summary>Gets or sets the address of the object (%MW3, ...).</summary>
        public string Address
        {
            get { return this._address; }
            set { this.SetValue(ref this._address, value, "Address"); }
        }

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
    }
}
