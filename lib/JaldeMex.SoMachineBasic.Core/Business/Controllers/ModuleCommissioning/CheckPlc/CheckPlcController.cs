/*
 * Rebuilds a list of report messages describing the connected controller, once at construction and
 * again on any property change of the connection controller or of its application context. Each
 * Check clears the list, then adds either a single disconnection warning or, in order, the
 * project's CPU, the device's reference, the firmware, the application and the run state. Views
 * bound to the observable list see the clear and each add.
 */
using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.CheckPlc
{
    /// <summary>
    /// Checks the connected controller against the project: its reference, its firmware's
    /// functional level, its application and its state. The checks are made again whenever the
    /// connection changes.
    /// </summary>
    public class CheckPlcController : BaseController<ICheckPlcView>
    {
        private readonly ConnectionController _connectionController;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckPlcController"/> class.
        /// </summary>
        public CheckPlcController(ConnectionController connectionController)
        {
            // Kept for its ApplicationContext, CurrentProject and VersioningController, which are
            // read anew at each check.
            this._connectionController = connectionController;
            this.Checks = new ObservableCollection<ReportMessage>();
            // Any property name triggers a full rebuild, so a burst of changes rebuilds the list
            // several times.
            connectionController.PropertyChanged += (s, e) => this.Check();
            connectionController.ApplicationContext.PropertyChanged += (s, e) => this.Check();
            this.Check();
        }

        /// <summary>Gets the results of the checks.</summary>
        public ObservableCollection<ReportMessage> Checks { get; private set; }

        /// <summary>
        /// Checks the connected controller.
        /// </summary>
        public void Check()
        {
            // Clearing first keeps repeated checks from piling up rows.
            this.Checks.Clear();
            var device = ConnectionPollingService.Instance.Device;
            // Both conditions matter: the context may report a connection while the polling
            // service has no device yet. Returning early also keeps the reads below from touching
            // a null device.
            if (!this._connectionController.ApplicationContext.IsConnected || device == null)
            {
                this.Add(DeviceMessageLevel.Warning, CommissioningTexts.Get("DisconnectionPopupMessage"));
                return;
            }

            var project = this._connectionController.CurrentProject;
            var versioning = this._connectionController.VersioningController;
            var projectReference = project.HardwareConfiguration.Plc.Cpu.Reference;
            this.Add(DeviceMessageLevel.Information, CommissioningTexts.Get("lblCurrentController") + ": " + projectReference);
            // An empty project reference counts as a match. Example: project "A" against device
            // "B" gives Error.
            this.Add(string.IsNullOrEmpty(projectReference) || projectReference == device.Reference ? DeviceMessageLevel.Information : DeviceMessageLevel.Error,
                CommissioningTexts.Get("ControllerTitle") + ": " + device.Reference);
            this.Add(versioning.CanDownload(project.ManagementLevel) ? DeviceMessageLevel.Information : DeviceMessageLevel.Error,
                CommissioningTexts.Get("FirmwareLabel") + ": " + device.FirmwareVersion + " (" + versioning.LevelMaxPlcString + ")");
            // A device without an application gets a dash and a warning, and Name is never read on
            // null.
            if (device.Application == null)
            {
                this.Add(DeviceMessageLevel.Warning, CommissioningTexts.Get("lblAccessApplication") + ": -");
            }
            else
            {
                // An application present but not uploadable is only a warning, not an error.
                this.Add(versioning.CanUpload() ? DeviceMessageLevel.Information : DeviceMessageLevel.Warning,
                    CommissioningTexts.Get("lblAccessApplication") + ": " + device.Application.Name + " (" + device.Application.ManagementLevel + ")");
            }

            this.Add(DeviceMessageLevel.Information, CommissioningTexts.Get("headerRunStop") + ": " + ConnectionPollingService.Instance.PlcState);
        }

        private void Add(DeviceMessageLevel level, string message)
        {
            this.Checks.Add(new ReportMessage { Level = level, Message = message });
        }
    }
}
