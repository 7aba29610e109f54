using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation
{
    /// <summary>
    /// The rules of the program's objects.
    /// </summary>
    public interface IValidationService
    {
        /// <summary>
        /// Tells whether another step of the project's Grafcets has the number.
        /// </summary>
        bool IsExistingGrafcetStep(int stepNumber, GrafcetStepPou stepPou);

        /// <summary>
        /// Tells whether the number is one of the controller's Grafcet steps.
        /// </summary>
        bool IsValidGrafcetStep(int stepNumber);
    }
}
