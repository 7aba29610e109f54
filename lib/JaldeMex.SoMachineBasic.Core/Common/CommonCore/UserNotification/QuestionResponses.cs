using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// Answers a question may offer and get.
    /// </summary>
    [Flags]
    public enum QuestionResponses
    {
        None = 0,
        Yes = 1,
        No = 2,
        Cancel = 4,
        Retry = 8,
        Ok = 16,
        YesNo = Yes | No,
        YesNoCancel = Yes | No | Cancel
    }
}
