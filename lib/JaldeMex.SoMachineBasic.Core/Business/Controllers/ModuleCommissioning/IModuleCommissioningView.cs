using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning
{
    /// <summary>
    /// A view of the commissioning: it shows messages and opens the connection's windows.
    /// </summary>
    public interface IModuleCommissioningView : ICommonView, IUserNotification
    {
        void SetFocus();

        void HideStartPage();

        void DisplayIpAddressConfiguration(ConnectionController currentConnection);

        void DisplaySerialLineConfiguration(ModemDeviceViewModel modemDeviceViewModel);

        void CloseSerialLineConfigurationWindow();

        void DisplayCommissioning();

        /// <summary>
        /// Asks whether the project may be replaced by the application uploaded.
        /// </summary>
        bool AskForUpload();

        void ShowDownloadSettingsWindow(Common.CommonCore.ManagementLevel.ManagementLevel plcApplicationManagementLevel);

        void CloseDownloadSettingsWindow();
    }
}
