/*
 * Exposes the view model of a single grafcet output port.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port
{
    public interface IGrafcetSingleOutputPort
    {
        GrafcetPortViewModel GrafcetOutputPortViewModel { get; }
    }
}
