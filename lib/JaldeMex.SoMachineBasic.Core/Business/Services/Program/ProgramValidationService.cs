/*
 * Implements program validation over the open workspace and two Grafcet step-number checks against
 * the current project. Revalidation asks every rung of each IL/Ladder POU controller to update its
 * own status. The step checks read the project from the shared context and answer false when no
 * project is open.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    /// <summary>
    /// Checks the rungs of the POUs of the program workspace, and the Grafcet step numbers of the current project.
    /// </summary>
    public class ProgramValidationService : IProgramValidationService, IValidationService
    {
        private readonly IProgramWorkspaceController _programWorkspaceController;

        public ProgramValidationService(IProgramWorkspaceController programWorkspaceController)
        {
            this._programWorkspaceController = programWorkspaceController;
        }

        public bool DisableValidation { get; set; }

        public void UpdateProgramValidation()
        {
            // Only IL/Ladder POU controllers are visited; other POU controllers are skipped.
            foreach (var rung in this._programWorkspaceController.PouControllers.OfType<IlLadderController>().SelectMany(p => p.Rungs))
            {
                rung.UpdateStatus();
            }
        }

        public bool IsExistingGrafcetStep(int stepNumber, GrafcetStepPou stepPou)
        {
            var project = SoMachineBasicContext.Instance.CurrentProject;
            // A number counts as taken when a step in any Grafcet MAST POU other than the given
            // step POU (compared by reference) already uses it, so keeping a step's own number is
            // not a clash.
            return project != null && project.SoftwareConfiguration.MastPous.OfType<GrafcetPou>()
                .SelectMany(g => g.Elements.OfType<GrafcetNodeStep>())
                .Any(s => s.StepIlLadderPou != stepPou && s.StepIlLadderPou.StepNumber == stepNumber);
        }

        /// <summary>
        /// A step number is one of the CPU's Grafcet bits: from 0 to the CPU's count less one.
        /// </summary>
        public bool IsValidGrafcetStep(int stepNumber)
        {
            var project = SoMachineBasicContext.Instance.CurrentProject;
            // Example: a CPU with GrafcetBitsMax 8 accepts 0 to 7.
            return stepNumber >= 0 && project != null && stepNumber < project.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.GrafcetBitsMax;
        }
    }
}
