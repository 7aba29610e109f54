/*
 * Lets a periodic POU be picked in a selection, shown as SRn and its name like any other
 * subroutine.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou
{
    /// <summary>
    /// A PeriodicPou offered in a selection.
    /// </summary>
    public class PeriodicPouViewModel : SubroutineViewModel
    {
        /// <summary>
        /// The base subscribes to the POU's property changes, so UnsubscribeEvent must be called to
        /// detach this view model.
        /// </summary>
        public PeriodicPouViewModel(PeriodicPou subroutine)
            : base(subroutine)
        {
        }
    }
}
