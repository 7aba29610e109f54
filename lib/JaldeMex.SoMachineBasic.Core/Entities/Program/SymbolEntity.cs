using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// A symbol of the program, as the symbol list and its files name it: an entry of the symbol store.
    /// </summary>
    public class SymbolEntity : CustomSymbol
    {
    }
}
