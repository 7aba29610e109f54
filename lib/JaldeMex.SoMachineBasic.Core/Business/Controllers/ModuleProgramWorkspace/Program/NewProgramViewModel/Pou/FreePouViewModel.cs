/*
 * Wraps a FreePou as a SubroutineViewModel for selection lists, adding no members or behaviour of
 * its own.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou
{
    /// <summary>
    /// A FreePou offered in a selection.
    /// </summary>
    public class FreePouViewModel : SubroutineViewModel
    {
        /// <summary>
        /// The free POU goes unchanged to the base constructor; nothing else is set here.
        /// </summary>
        public FreePouViewModel(FreePou subroutine)
            : base(subroutine)
        {
        }
    }
}
