/*
 * Symbol list view modes; None is the default zero value.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Symbols
{
    public enum ImportExportSymbolListViewType
    {
        None,
        Import,
        Report,
        Export
    }
}
