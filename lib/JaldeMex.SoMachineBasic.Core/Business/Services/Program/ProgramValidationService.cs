using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    /// <summary>
    /// Checks the rungs of the POUs of the program workspace.
    /// </summary>
    public class ProgramValidationService : IProgramValidationService
    {
        private readonly IProgramWorkspaceController _programWorkspaceController;

        public ProgramValidationService(IProgramWorkspaceController programWorkspaceController)
        {
            this._programWorkspaceController = programWorkspaceController;
        }

        public void UpdateProgramValidation()
        {
            foreach (var rung in this._programWorkspaceController.PouControllers.OfType<IlLadderController>().SelectMany(p => p.Rungs))
            {
                rung.UpdateStatus();
            }
        }
    }
}
