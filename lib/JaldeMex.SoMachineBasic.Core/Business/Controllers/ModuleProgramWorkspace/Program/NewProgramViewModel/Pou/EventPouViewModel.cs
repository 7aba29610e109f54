/*
 * Wraps an EventPou as a SubroutineViewModel for selection lists, adding no members or behaviour
 * of its own.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou
{
    /// <summary>
    /// A EventPou offered in a selection.
    /// </summary>
    public class EventPouViewModel : SubroutineViewModel
    {
        /// <summary>
        /// The event POU goes unchanged to the base constructor; nothing else is set here.
        /// </summary>
        public EventPouViewModel(EventPou subroutine)
            : base(subroutine)
        {
        }
    }
}
