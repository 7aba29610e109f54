namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    /// <summary>
    /// Checks of the program as it is edited.
    /// </summary>
    public interface IProgramValidationService
    {
        /// <summary>
        /// Gets or sets a value indicating whether the checks wait (while an edit is only previewed).
        /// </summary>
        bool DisableValidation { get; set; }
    }
}
