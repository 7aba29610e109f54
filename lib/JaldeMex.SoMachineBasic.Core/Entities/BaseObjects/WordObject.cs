namespace JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects
{
    /// <summary>
    /// A word object with a value of its own (a constant word, %KW): a 16-bit signed value.
    /// </summary>
    public class WordObject : BaseObject
    {
        private short _value;

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public short Value
        {
            get { return this._value; }
            set { this.SetValue(ref this._value, value, "Value"); }
        }
    }
}
