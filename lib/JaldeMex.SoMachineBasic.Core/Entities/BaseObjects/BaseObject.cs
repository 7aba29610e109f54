namespace JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects
{
    /// <summary>
    /// An object of the program that a configuration grid lists: its index among the objects of its
    /// kind, its address (e.g. %TM3), its symbol and its comment.
    /// </summary>
    public class BaseObject : EntityBase
    {
        private int _index;
        private string _address = string.Empty;
        private string _symbol = string.Empty;
        private string _comment = string.Empty;

        /// <summary>
        /// Gets or sets the index of the object among the objects of its kind.
        /// </summary>
        public int Index
        {
            get { return this._index; }
            set { this.SetValue(ref this._index, value, "Index"); }
        }

        /// <summary>
        /// Gets or sets the address of the object.
        /// </summary>
        public string Address
        {
            get { return this._address; }
            set { this.SetValue(ref this._address, value, "Address"); }
        }

        /// <summary>
        /// Gets or sets the symbol of the object.
        /// </summary>
        public string Symbol
        {
            get { return this._symbol; }
            set { this.SetValue(ref this._symbol, value, "Symbol"); }
        }

        /// <summary>
        /// Gets or sets the comment of the object.
        /// </summary>
        public string Comment
        {
            get { return this._comment; }
            set { this.SetValue(ref this._comment, value, "Comment"); }
        }
    }
}
