using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.CheckPlc
{
    /// <summary>
    /// The check PLC page.
    /// </summary>
    public interface ICheckPlcView : ICommonView, IUserNotification
    {
    }
}
