using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView
{
    /// <summary>
    /// What every view offers its controller.
    /// </summary>
    public interface ICommonView
    {
        /// <summary>
        /// Shows the report messages.
        /// </summary>
        void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false);
    }
}
