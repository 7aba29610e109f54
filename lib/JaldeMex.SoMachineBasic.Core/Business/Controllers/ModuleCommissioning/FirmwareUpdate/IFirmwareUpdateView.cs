using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.FirmwareUpdate
{
    /// <summary>
    /// The firmware update page.
    /// </summary>
    public interface IFirmwareUpdateView : ICommonView, IUserNotification
    {
        /// <summary>
        /// Asks for a file, null when none is chosen.
        /// </summary>
        string GetPathFileToOpen();
    }
}
