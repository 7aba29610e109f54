using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters
{
    /// <summary>
    /// The connection shared by the commissioning views and the start page: its commands.
    /// </summary>
    public class ConnectionPresenter : ConnectionController
    {
        private static ConnectionPresenter instance;

        private ICommand _connectCommand;
        private ICommand _disconnectCommand;
        private ICommand _downloadCommand;
        private ICommand _uploadCommand;
        private ICommand _runCommand;
        private ICommand _stopCommand;
        private ICommand _initializeCommand;
        private ICommand _refreshDevicesCommand;
        private ICommand _addManualDeviceCommand;
        private ICommand _downloadSettingsCommand;
        private ICommand _ipAddressConfigurationCommand;
        private ICommand _serialLineConfigurationCommand;
        private ICommand _commissioningCommand;
        private ICommand _downloadMetadataCommand;
        private ICommand _backupOnlineChangesCommand;

        private ConnectionPresenter()
            : base(ServiceLocator.Current.GetInstance<IManagementLevelService>())
        {
            // The controller's state changes at each poll, out of any user action: the commands ask again.
            this.PropertyChanged += (s, e) => CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>Gets the single connection presenter.</summary>
        public static ConnectionPresenter Instance
        {
            get { return instance ?? (instance = new ConnectionPresenter()); }
        }

        /// <summary>Gets the command that connects the selected device.</summary>
        public ICommand ConnectCommand
        {
            get { return this._connectCommand ?? (this._connectCommand = new RelayCommand(this.ConnectCommandExecute, this.ConnectCommandCanExecute)); }
        }

        /// <summary>Gets the command that disconnects the controller.</summary>
        public ICommand DisconnectCommand
        {
            get { return this._disconnectCommand ?? (this._disconnectCommand = new RelayCommand(() => this.DisconnectCommandExecute(), this.DisconnectCommandCanExecute)); }
        }

        /// <summary>Gets the command that downloads the project.</summary>
        public ICommand DownloadCommand
        {
            get { return this._downloadCommand ?? (this._downloadCommand = new RelayCommand(this.DownloadCommandExecute, this.DownloadCommandCanExecute)); }
        }

        /// <summary>Gets the command that uploads the controller's application.</summary>
        public ICommand UploadCommand
        {
            get { return this._uploadCommand ?? (this._uploadCommand = new RelayCommand(this.UploadCommandExecute, this.UploadCommandCanExecute)); }
        }

        /// <summary>Gets the command that starts the controller.</summary>
        public ICommand RunCommand
        {
            get { return this._runCommand ?? (this._runCommand = new RelayCommand(this.RunCommandExecute, this.RunCommandCanExecute)); }
        }

        /// <summary>Gets the command that stops the controller.</summary>
        public ICommand StopCommand
        {
            get { return this._stopCommand ?? (this._stopCommand = new RelayCommand(this.StopCommandExecute, this.StopCommandCanExecute)); }
        }

        /// <summary>Gets the command that initializes the controller.</summary>
        public ICommand InitializeCommand
        {
            get { return this._initializeCommand ?? (this._initializeCommand = new RelayCommand(this.InitializeCommandExecute, this.InitializeCommandCanExecute)); }
        }

        /// <summary>Gets the command that lists the devices again.</summary>
        public ICommand RefreshDevicesCommand
        {
            get { return this._refreshDevicesCommand ?? (this._refreshDevicesCommand = new RelayCommand(this.ConnectionDevicesController.RefreshDevices, () => !this.ApplicationContext.IsConnected)); }
        }

        /// <summary>Gets the command that adds the typed IP address.</summary>
        public ICommand AddManualDeviceCommand
        {
            get { return this._addManualDeviceCommand ?? (this._addManualDeviceCommand = new RelayCommand(this.ConnectionDevicesController.AddManualDevice, this.ConnectionDevicesController.CanAddManualDevice)); }
        }

        /// <summary>Gets the command that opens the download settings.</summary>
        public ICommand DownloadSettingsCommand
        {
            get { return this._downloadSettingsCommand ?? (this._downloadSettingsCommand = new RelayCommand(this.DownloadSettingsCommandExecute)); }
        }

        /// <summary>Gets the command that opens the IP address configuration.</summary>
        public ICommand IpAddressConfigurationCommand
        {
            get { return this._ipAddressConfigurationCommand ?? (this._ipAddressConfigurationCommand = new RelayCommand(this.IpAddressConfigurationCommandExecute, () => !this.ApplicationContext.IsConnected)); }
        }

        /// <summary>Gets the command that opens the serial line configuration of a modem (its parameter).</summary>
        public ICommand SerialLineConfigurationCommand
        {
            get { return this._serialLineConfigurationCommand ?? (this._serialLineConfigurationCommand = new RelayCommand(o => this.SerialLineConfigurationCommandExecute(o as ModemDeviceViewModel), () => !this.ApplicationContext.IsConnected)); }
        }

        /// <summary>Gets the command that opens the commissioning window.</summary>
        public ICommand CommissioningCommand
        {
            get { return this._commissioningCommand ?? (this._commissioningCommand = new RelayCommand(this.CommissioningCommandExecute)); }
        }

        /// <summary>Gets the command that writes the project's data (name, description, password) into the controller's application.</summary>
        public ICommand DownloadMetadataCommand
        {
            get { return this._downloadMetadataCommand ?? (this._downloadMetadataCommand = new RelayCommand(this.DownloadMetadata, this.CanDownloadMetadata)); }
        }

        /// <summary>Gets the command that keeps, in the running controller, the project's data after online changes.</summary>
        public ICommand BackupOnlineChangesCommand
        {
            get { return this._backupOnlineChangesCommand ?? (this._backupOnlineChangesCommand = new RelayCommand(this.DownloadMetadata, () => this.CanDownloadMetadata() && this.PlcState == PlcStates.Run)); }
        }

        /// <summary>
        /// Makes a view the one the connection talks to.
        /// </summary>
        public void OnViewLoaded(IModuleCommissioningView view)
        {
            this.AttachedView = view;
        }

        private bool CanDownloadMetadata()
        {
            var device = ConnectionPollingService.Instance.Device;
            return this.DownloadCommandCanExecute() && device != null && device.Application != null;
        }

        private void DownloadMetadata()
        {
            ApplicationImage.WriteMetadata(ConnectionPollingService.Instance.Device.Application, this.CurrentProject);
            this.Refresh();
        }
    }
}
