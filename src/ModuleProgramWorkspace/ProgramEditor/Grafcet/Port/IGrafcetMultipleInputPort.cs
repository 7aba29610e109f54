/*
 * Holds a node's grafcet input ports in an observable collection, so bindings see additions and
 * removals.
 */
using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port
{
    public interface IGrafcetMultipleInputPort
    {
        ObservableCollection<GrafcetPortViewModel> GrafcetInputPortViewModel { get; }
    }
}
