using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.RtcTime
{
    /// <summary>
    /// The RTC time page.
    /// </summary>
    public interface IRtcTimeView : ICommonView, IUserNotification
    {
    }
}
