namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// Level of a message shown to the user.
    /// </summary>
    public enum InformationLevel
    {
        Information,
        Question,
        Warning,
        Error,
        Fatal,
        Debug,
        Alert,
        Urgent,
        Critical,

        /// <summary>A warning whose question is asked for the one case shown (no answer for all).</summary>
        WarningWithoutApplyAll,

        /// <summary>An error that ends the operation under way.</summary>
        AbortingError
    }
}
