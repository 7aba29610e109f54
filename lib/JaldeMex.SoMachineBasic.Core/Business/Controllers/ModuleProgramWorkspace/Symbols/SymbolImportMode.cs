namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Symbols
{
    /// <summary>
    /// How an imported symbol file joins the project's symbols: added to them (delta) or in their place (full).
    /// </summary>
    public enum SymbolImportMode
    {
        Delta,
        Full
    }
}
