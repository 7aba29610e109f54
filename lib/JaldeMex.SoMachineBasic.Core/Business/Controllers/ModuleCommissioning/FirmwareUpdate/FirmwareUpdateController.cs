using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.FirmwareUpdate
{
    /// <summary>
    /// Writes a firmware file into the controller found on USB, while disconnected, and reads
    /// back the version the controller then reports.
    /// </summary>
    public class FirmwareUpdateController : BaseController<IFirmwareUpdateView>
    {
        private string _firmwareFileName;
        private string _controllerFirmwareVersion;
        private string _pendingMessageKey;
        private InformationLevel _pendingMessageLevel;

        /// <summary>Gets or sets the firmware file.</summary>
        public string FirmwareFileName
        {
            get
            {
                return this._firmwareFileName;
            }

            set
            {
                this._firmwareFileName = value;
                this.RaisePropertyChanged("FirmwareFileName");
                this.RaisePropertyChanged("FirmwareFileVersion");
            }
        }

        /// <summary>Gets the version of the firmware file, empty when its name holds none.</summary>
        public string FirmwareFileVersion
        {
            get
            {
                var version = VersioningController.GetFirmwareVersion(this._firmwareFileName);
                return version != null ? version.ToString() : string.Empty;
            }
        }

        /// <summary>Gets the version the controller reported after the last update.</summary>
        public string ControllerFirmwareVersion
        {
            get { return this._controllerFirmwareVersion; }
            private set { this._controllerFirmwareVersion = value; this.RaisePropertyChanged("ControllerFirmwareVersion"); }
        }

        /// <summary>
        /// Tells whether an update may run: no controller is connected and no operation runs. The
        /// file may be chosen after this answer (the connection's "update now" does so); the update
        /// checks it.
        /// </summary>
        public bool UpdateCommandCanExecute()
        {
            var context = SoMachineBasicContext.Instance.ApplicationContext;
            return !context.IsConnected && !context.OperationInProgress;
        }

        /// <summary>
        /// Writes the firmware file chosen (an existing file whose name holds a version) into the
        /// controller on USB and shows the version it reports.
        /// </summary>
        public void UpdateCommandExecute()
        {
            if (!File.Exists(this._firmwareFileName ?? string.Empty) || VersioningController.GetFirmwareVersion(this._firmwareFileName) == null)
            {
                this.Notify("lblSelectFirmwareFile", InformationLevel.Error);
                return;
            }

            var provider = ConnectionPollingService.Instance.DeviceProvider;
            var device = provider != null ? provider.Discover(ConnectionModes.Usb).Values.FirstOrDefault() : null;
            if (device == null)
            {
                this.Notify("CannotUpdateFwBecauseNotInUsbMode", InformationLevel.Error);
                return;
            }

            var version = VersioningController.GetFirmwareVersion(this._firmwareFileName).ToString();
            var context = SoMachineBasicContext.Instance.ApplicationContext;
            context.OperationInProgress = true;
            bool accepted;
            try
            {
                accepted = device.UpdateFirmware(version, File.ReadAllBytes(this._firmwareFileName));
            }
            finally
            {
                context.OperationInProgress = false;
            }

            this.ControllerFirmwareVersion = device.FirmwareVersion;
            if (!accepted || this._controllerFirmwareVersion != version)
            {
                this.Notify("lblCannotBeTransferred", InformationLevel.Error);
                return;
            }

            this.Notify(CommissioningTexts.Get("FirmwareLabel") + " " + this._controllerFirmwareVersion, InformationLevel.Information);
        }

        /// <summary>Tells whether a file is chosen.</summary>
        public bool ResetCommandCanExecute()
        {
            return !string.IsNullOrEmpty(this._firmwareFileName);
        }

        /// <summary>Forgets the file chosen and the version reported.</summary>
        public void ResetCommandExecute()
        {
            this.FirmwareFileName = null;
            this.ControllerFirmwareVersion = null;
        }

        /// <summary>Files can be chosen unless an operation runs.</summary>
        public bool ChangeFilePathCommandCanExecute()
        {
            return !SoMachineBasicContext.Instance.ApplicationContext.OperationInProgress;
        }

        /// <summary>Asks for the firmware file.</summary>
        public void ChangeFilePathCommandExecute()
        {
            var path = this.AttachedView.GetPathFileToOpen();
            if (path != null)
            {
                this.FirmwareFileName = path;
            }
        }

        /// <summary>
        /// Shows the result of an update run before the view was given (the connection's "update now"
        /// switches to the page and updates at once); called when the view is given.
        /// </summary>
        protected void ShowPendingMessage()
        {
            var messageKey = this._pendingMessageKey;
            this._pendingMessageKey = null;
            if (messageKey != null)
            {
                this.Notify(messageKey, this._pendingMessageLevel);
            }
        }

        private void Notify(string messageKey, InformationLevel level)
        {
            if (this.AttachedView != null)
            {
                this.AttachedView.Display(CommissioningTexts.Get(messageKey), CommissioningTexts.Get("headerFirmwareUpdate"), level);
            }
            else
            {
                this._pendingMessageKey = messageKey;
                this._pendingMessageLevel = level;
            }
        }
    }
}
