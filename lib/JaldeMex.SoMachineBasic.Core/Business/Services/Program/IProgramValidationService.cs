namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    /// <summary>
    /// Checks the program again, when what it uses has changed.
    /// </summary>
    public interface IProgramValidationService
    {
        /// <summary>
        /// Gets or sets a value indicating whether the checks wait (while an edit is only previewed).
        /// </summary>
        bool DisableValidation { get; set; }

        /// <summary>
        /// Checks every rung of the program and updates the states of the rungs and POUs.
        /// </summary>
        void UpdateProgramValidation();
    }
}
