/*
 * Exposes the view model of a single grafcet input port.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port
{
    public interface IGrafcetSingleInputPort
    {
        GrafcetPortViewModel GrafcetInputPortViewModel { get; }
    }
}
