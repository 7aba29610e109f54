/*
 * Lets the memory management controller ask the user for a backup folder, a file to restore
 * (filtered) or a firmware file, show or close the report of an action, and ask for a project
 * password.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.MemoryManagement
{
    /// <summary>
    /// The memory management page.
    /// </summary>
    public interface IMemoryManagementView : ICommonView, IUserNotification
    {
        string GetFolder();

        string GetSourceFile(string filter);

        string GetFirmwareFile();

        void ShowReport(string file = "");

        void CloseView();

        bool AskPassword(ProjectProtection protection);
    }
}
