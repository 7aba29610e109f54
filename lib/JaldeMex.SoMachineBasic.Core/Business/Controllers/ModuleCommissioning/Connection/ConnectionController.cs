using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ApplicationContext;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection
{
    /// <summary>
    /// The connection to a controller: connect and disconnect, download and upload the
    /// application, run, stop and initialize the controller.
    /// </summary>
    public class ConnectionController : BaseController<IModuleCommissioningView>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionController"/> class.
        /// </summary>
        public ConnectionController(IManagementLevelService managementLevelService)
        {
            this.ConnectionDevicesController = new ConnectionDevicesController(this);
            this.VersioningController = new VersioningController(managementLevelService);
            ConnectionPollingService.Instance.ConnectionLost += this.OnConnectionLost;
            ConnectionPollingService.Instance.Polled += (s, e) => this.Refresh();
        }

        /// <summary>Occurs when a connection starts.</summary>
        public event EventHandler ConnectStarted;

        /// <summary>Gets the devices that can be connected.</summary>
        public ConnectionDevicesController ConnectionDevicesController { get; private set; }

        /// <summary>Gets the versions of the connected controller.</summary>
        public VersioningController VersioningController { get; private set; }

        /// <summary>Gets or sets the controller of the main window.</summary>
        public MainController MainController { get; set; }

        /// <summary>Gets the state of the application shared by the modules.</summary>
        public IApplicationContext ApplicationContext
        {
            get { return SoMachineBasicContext.Instance.ApplicationContext; }
        }

        /// <summary>Gets the current project.</summary>
        public SoMachineBasicProject CurrentProject
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }

        /// <summary>Gets the password typed for the selected device.</summary>
        public string UserPassword
        {
            get
            {
                var device = this.ConnectionDevicesController.SelectedDevice;
                return device != null ? device.UserPassword : null;
            }
        }

        /// <summary>Gets the state of the connected controller.</summary>
        public PlcStates PlcState
        {
            get { return ConnectionPollingService.Instance.PlcState; }
        }

        private IPlcDevice Device
        {
            get { return ConnectionPollingService.Instance.Device; }
        }

        #region Connection

        /// <summary>Tells whether a selected device can be connected.</summary>
        public bool ConnectCommandCanExecute()
        {
            return !this.ApplicationContext.IsConnected && !this.ApplicationContext.OperationInProgress
                && this.ConnectionDevicesController.SelectedDevice != null;
        }

        /// <summary>
        /// Connects the selected device: opens it at its address, then watches it. The password
        /// typed unlocks a protected application.
        /// </summary>
        public void ConnectCommandExecute()
        {
            var selected = this.ConnectionDevicesController.SelectedDevice;
            var handler = this.ConnectStarted;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }

            this.ApplicationContext.OperationInProgress = true;
            try
            {
                var provider = ConnectionPollingService.Instance.DeviceProvider;
                var device = selected.Device != null && selected.Device.IsReachable
                    ? selected.Device
                    : provider != null ? provider.Open(selected.ConnectionMode, selected.Address) : null;
                if (device == null)
                {
                    this.Notify("ConnectionLost", "buttonConnectContent", InformationLevel.Error);
                    return;
                }

                selected.Device = device;
                selected.Reference = device.Reference;
                var network = selected as NetworkDeviceViewModel;
                if (network != null)
                {
                    network.MacAddress = device.MacAddress;
                }

                this.VersioningController.IsPasswordUnlocked = ApplicationImage.IsPassword(device.Application, selected.UserPassword);
                ConnectionPollingService.Instance.Start(selected);
                this.ApplicationContext.IsConnected = true;
                this.Refresh();
            }
            finally
            {
                this.ApplicationContext.OperationInProgress = false;
            }
        }

        /// <summary>Tells whether a controller is connected and free.</summary>
        public bool DisconnectCommandCanExecute()
        {
            return this.ApplicationContext.IsConnected && !this.ApplicationContext.OperationInProgress;
        }

        /// <summary>Disconnects the controller.</summary>
        public void DisconnectCommandExecute()
        {
            this.DisconnectCommandExecute(false, null);
        }

        /// <summary>
        /// Disconnects the controller, then runs an action.
        /// </summary>
        /// <param name="firmwareUpdate">Whether the disconnection is for a firmware update.</param>
        /// <param name="postActionToExecuteWhenDisconnect">The action to run once disconnected.</param>
        public void DisconnectCommandExecute(bool firmwareUpdate, Action postActionToExecuteWhenDisconnect)
        {
            ConnectionPollingService.Instance.Stop();
            this.ApplicationContext.IsConnected = false;
            this.Refresh();
            if (postActionToExecuteWhenDisconnect != null)
            {
                postActionToExecuteWhenDisconnect();
            }
        }

        private void OnConnectionLost(object sender, EventArgs e)
        {
            this.ApplicationContext.IsConnected = false;
            this.ConnectionDevicesController.SelectedDevice = null;
            this.Refresh();
            this.Notify("ConnectionLost", "headerLostConnection", InformationLevel.Warning);
        }

        #endregion

        #region Application

        /// <summary>Tells whether the project can be downloaded.</summary>
        public bool DownloadCommandCanExecute()
        {
            return this.IsConnectedAndFree() && !this.CurrentProject.IsPasswordLocked;
        }

        /// <summary>
        /// Downloads the project into the controller, once its functional level is found
        /// compatible and the controller stopped; a refusal of the controller is reported.
        /// </summary>
        public void DownloadCommandExecute()
        {
            var device = this.Device;
            if (!this.VersioningController.CanDownload(this.CurrentProject.ManagementLevel))
            {
                this.Notify("lblPLCAppLevelManagementNotCompatible", "buttonDownloadContent", InformationLevel.Error);
                return;
            }

            if (device.IsRunning)
            {
                if (this.AttachedView == null
                    || this.AttachedView.Ask(CommissioningTexts.Get("lblStopController"), CommissioningTexts.Get("buttonDownloadContent"),
                        InformationLevel.Question, QuestionResponses.Yes | QuestionResponses.No) != QuestionResponses.Yes)
                {
                    return;
                }

                device.Stop();
            }

            this.ApplicationContext.OperationInProgress = true;
            bool accepted;
            try
            {
                ConnectionPollingService.Instance.IsDownloading = true;
                accepted = device.Download(ApplicationImage.Build(this.CurrentProject));
            }
            finally
            {
                ConnectionPollingService.Instance.IsDownloading = false;
                this.ApplicationContext.OperationInProgress = false;
            }

            if (!accepted)
            {
                this.Report(DeviceMessageLevel.Error, CommissioningTexts.Get("lblCannotBeTransferred"), "buttonDownloadContent");
                return;
            }

            this.VersioningController.IsPasswordUnlocked = true;
            this.Refresh();
        }

        /// <summary>Tells whether the controller holds an application to upload.</summary>
        public bool UploadCommandCanExecute()
        {
            return this.IsConnectedAndFree() && this.PlcState != PlcStates.Empty;
        }

        /// <summary>
        /// Replaces the project by the controller's application, when its password was given,
        /// the software reads its level and the user agrees.
        /// </summary>
        public void UploadCommandExecute()
        {
            var application = this.Device.Application;
            if (!this.VersioningController.IsPasswordUnlocked || !ApplicationImage.IsPassword(application, this.UserPassword))
            {
                this.Notify("lblUploadNotAllowed", "buttonUploadContent", InformationLevel.Error);
                return;
            }

            if (!this.VersioningController.CanUpload())
            {
                this.Notify("lblAppSuperiorToCatalog", "buttonUploadContent", InformationLevel.Error);
                return;
            }

            if (this.AttachedView != null && !this.AttachedView.AskForUpload())
            {
                return;
            }

            ApplicationImage.ApplyTo(application, this.CurrentProject);
            this.Refresh();
        }

        /// <summary>Tells whether the stopped controller can be started.</summary>
        public bool RunCommandCanExecute()
        {
            return this.IsConnectedAndFree() && this.PlcState == PlcStates.Stop;
        }

        /// <summary>Starts the controller.</summary>
        public void RunCommandExecute()
        {
            if (!this.Device.Run())
            {
                this.Notify("buttonRunPLCTooltip", "buttonRunPLCTemp", InformationLevel.Error);
            }

            ConnectionPollingService.Instance.Poll();
        }

        /// <summary>Tells whether the running controller can be stopped.</summary>
        public bool StopCommandCanExecute()
        {
            return this.IsConnectedAndFree() && this.PlcState == PlcStates.Run;
        }

        /// <summary>Stops the controller.</summary>
        public void StopCommandExecute()
        {
            this.Device.Stop();
            ConnectionPollingService.Instance.Poll();
        }

        /// <summary>Tells whether the controller, not running, can be initialized.</summary>
        public bool InitializeCommandCanExecute()
        {
            return this.IsConnectedAndFree() && this.PlcState != PlcStates.Run;
        }

        /// <summary>Removes the controller's application and clears its memory.</summary>
        public void InitializeCommandExecute()
        {
            this.Device.Erase();
            ConnectionPollingService.Instance.Poll();
        }

        #endregion

        #region Windows

        /// <summary>Opens the download settings with the level of the controller's application.</summary>
        public void DownloadSettingsCommandExecute()
        {
            this.AttachedView.ShowDownloadSettingsWindow(this.VersioningController.PlcApplicationLevel);
        }

        /// <summary>Opens the IP address configuration.</summary>
        public void IpAddressConfigurationCommandExecute()
        {
            this.AttachedView.DisplayIpAddressConfiguration(this);
        }

        /// <summary>Opens the serial line configuration of a modem, a new one for null.</summary>
        public void SerialLineConfigurationCommandExecute(ModemDeviceViewModel modem)
        {
            this.AttachedView.DisplaySerialLineConfiguration(modem);
        }

        /// <summary>Opens the commissioning window.</summary>
        public void CommissioningCommandExecute()
        {
            this.AttachedView.DisplayCommissioning();
        }

        #endregion

        /// <summary>
        /// Reads again the versions of the controller and tells the views.
        /// </summary>
        public void Refresh()
        {
            this.VersioningController.Update(this.Device);
            this.ApplicationContext.IsRunning = this.PlcState == PlcStates.Run;
            this.ApplicationContext.IsSyncWithPlc = this.ApplicationContext.IsConnected && this.Device != null
                && ApplicationImage.IsApplicationOf(this.Device.Application, this.CurrentProject);
            this.RaisePropertyChanged("PlcState");
        }

        private bool IsConnectedAndFree()
        {
            return this.ApplicationContext.IsConnected && !this.ApplicationContext.OperationInProgress && this.Device != null;
        }

        private void Notify(string messageKey, string titleKey, InformationLevel level)
        {
            if (this.AttachedView != null)
            {
                this.AttachedView.Display(CommissioningTexts.Get(messageKey), CommissioningTexts.Get(titleKey), level);
            }
        }

        private void Report(DeviceMessageLevel level, string message, string titleKey)
        {
            if (this.AttachedView != null)
            {
                var report = new List<ReportMessage> { new ReportMessage { Level = level, Message = message } };
                this.AttachedView.ShowReportMessages(report, CommissioningTexts.Get(titleKey));
            }
        }
    }
}
