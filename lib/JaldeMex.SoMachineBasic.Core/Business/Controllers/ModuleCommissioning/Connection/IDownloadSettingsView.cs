using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection
{
    /// <summary>
    /// The download settings window.
    /// </summary>
    public interface IDownloadSettingsView : ICommonView, IUserNotification
    {
        /// <summary>
        /// Closes the window.
        /// </summary>
        void NotifyClosePopup();
    }
}
