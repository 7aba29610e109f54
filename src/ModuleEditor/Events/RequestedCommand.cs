/*
 * Requested command kinds; Remove is the default zero value.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Events
{
    public enum RequestedCommand
    {
        Remove,
        Rename,
        EndRename
    }
}
