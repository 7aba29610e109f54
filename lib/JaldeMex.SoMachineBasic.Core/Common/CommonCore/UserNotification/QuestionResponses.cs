namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// The answers to a question asked to the user.
    /// </summary>
    public enum QuestionResponses
    {
        Yes,
        No,
        Ok,
        Cancel
    }
}
