namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// The level of a message shown to the user.
    /// </summary>
    public enum InformationLevel
    {
        Information,
        Question,
        Warning,
        Error
    }
}
