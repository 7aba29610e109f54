namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings
{
    /// <summary>
    /// The view of the system settings.
    /// </summary>
    public interface ISystemSettingsView
    {
        /// <summary>
        /// Asks whether the pending changes are applied or cancelled.
        /// </summary>
        void AskApplySettingsChanges();
    }
}
