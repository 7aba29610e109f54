namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// An entry of the project's one store of symbols (<c>SoftwareConfiguration.Symbols</c>): the symbol
    /// and comment given to an address. The objects of the project read and write their symbol here.
    /// </summary>
    public class CustomSymbol : BasePlcObject
    {
        /// <summary>
        /// Initializes a new entry with an empty address, symbol and comment.
        /// </summary>
        public CustomSymbol()
        {
            this.Address = string.Empty;
            this.Symbol = string.Empty;
            this.Comment = string.Empty;
        }
    }
}
