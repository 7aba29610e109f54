using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    /// <summary>
    /// The program checks of the current project: the Grafcet step numbers.
    /// </summary>
    public class ProgramValidationService : IProgramValidationService, IValidationService
    {
        public bool DisableValidation { get; set; }

        public bool IsExistingGrafcetStep(int stepNumber, GrafcetStepPou stepPou)
        {
            var project = SoMachineBasicContext.Instance.CurrentProject;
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
            return stepNumber >= 0 && project != null && stepNumber < project.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.GrafcetBitsMax;
        }
    }
}
