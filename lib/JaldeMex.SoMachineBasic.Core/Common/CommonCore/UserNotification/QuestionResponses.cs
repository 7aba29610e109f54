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
        YesNoCancel = Yes | No | Cancel,

        /// <summary>
        /// The question may be cancelled: yes, no or cancel.
        /// </summary>
        AllowCancel = YesNoCancel,

        /// <summary>
        /// No, the answer given when the user does not choose yes.
        /// </summary>
        NoAsDefault = No,

        /// <summary>The yes answer offered, as a flag of the answers a question offers.</summary>
        FlagYes = Yes,

        /// <summary>The no answer offered, as a flag of the answers a question offers.</summary>
        FlagNo = No
    }
}
