/*
 * Hosts the commissioning screen by building one presenter per submodule and tracking which
 * commissioning tree item is shown. The connection presenter is taken from its shared instance and
 * handed to the memory management and check PLC presenters, so all three work on one connection.
 * Tree selection events drive the selected item and can start a firmware update. Versioning
 * changes recompute the memory limits from the catalog. CPU changes move the view away from RTC
 * time when the CPU lacks an internal RTC.
 */
using System;
using System.Windows;
using System.ComponentModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.CheckPlc;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.MemoryManagement;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.FirmwareUpdate;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.RtcTimeManagement;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

#pragma warning disable 618

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning
{
    /// <summary>
    /// Commission module
    /// </summary>
    public class ModuleCommissioningPresenter : ModuleCommissioningController
    {
        #region Properties
        /// <summary>
        /// The selected commissioning tree item type
        /// </summary>
        private CommissioningTreeItemType _selectedCommissioningTreeItemType;

        /// <summary>
        /// Gets or sets the selected commissioning tree item type
        /// </summary>
        public CommissioningTreeItemType SelectedCommissioningTreeItemType
        {
            // Bindings read this value to choose the submodule view to show.
            get
            {
                return _selectedCommissioningTreeItemType;
            }

            set
            {
                _selectedCommissioningTreeItemType = value;
                // The name is passed as a string, so renaming the property means changing this
                // literal too, or bound views stop updating.
                RaisePropertyChanged("SelectedCommissioningTreeItemType");
            }
        }

        /// <summary>
        /// Memory  management presenter
        /// </summary>
        public MemoryManagementPresenter MemoryManagementPresenter { get; private set; }

        /// <summary>
        /// Gets firmware update presenter.
        /// </summary>
        public FirmwareUpdatePresenter FirmwareUpdatePresenter { get; private set; }

        /// <summary>
        /// Gets connection presenter.
        /// </summary>
        public ConnectionPresenter ConnectionPresenter { get; private set; }

        /// <summary>
        /// Gets Check PLC presenter.
        /// </summary>
        public CheckPlcPresenter CheckPlcPresenter { get; private set; }

        /// <summary>
        /// Gets RTC time management presenter
        /// </summary>
        public RtcTimePresenter RtcTimePresenter { get; private set; }
        #endregion

        #region Constructors


        /// <summary>
        /// Initializes a new instance of the ModuleCommissioningPresenter class.
        /// </summary>
        public ModuleCommissioningPresenter()
        {
            // Register to events
            PresenterHelper.Suscribe<CommissioningTreeSelectionChangeEvent, CommissioningTreeSelectionChangeEventArgs>(
                OnPropertiesTreeSelectionChanged, ThreadOption.UIThread);
            // Commissioning mode submodule names:
            this.FirmwareUpdatePresenter = new FirmwareUpdatePresenter();
            // Reused rather than created, so every commissioning presenter sees the same
            // connection state.
            this.ConnectionPresenter = ConnectionPresenter.Instance;
            // Receives the shared connection presenter, which
            // OnVersioningControllerPropertyChanged later uses to set this presenter's memory
            // limits.
            this.MemoryManagementPresenter = new MemoryManagementPresenter(this.ConnectionPresenter);
            this.CheckPlcPresenter = new CheckPlcPresenter(this.ConnectionPresenter);
            this.RtcTimePresenter = new RtcTimePresenter();

            // Connection is the starting view, and the fallback used by Cpu_PropertyChanged.
            SelectedCommissioningTreeItemType = CommissioningTreeItemType.Connection;
            this.ConnectionPresenter.VersioningController.PropertyChanged += OnVersioningControllerPropertyChanged;
            // Bound to the CPU object present at construction; any property change on it triggers
            // the RTC check.
            SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.PropertyChanged += Cpu_PropertyChanged;
            // A CPU replaced in the hardware tab, or a project opened or uploaded, is checked as well.
            ServiceLocator.Current.GetInstance<HardwareErrorManagementService>().PlcViewModel.PropertyChanged += Cpu_PropertyChanged;
        }

        /// <summary>
        /// Recomputes the retained memory limits when the versioning controller reports a new
        /// maximum PLC level.
        /// </summary>
        private void OnVersioningControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var versioningController = sender as VersioningController;
            // Only the exact property name "LevelMaxPlcString" matters; other notifications are
            // ignored.
            if (versioningController != null && e.PropertyName.Equals("LevelMaxPlcString"))
            {
                var connectedDeviceViewModel = ConnectionPollingService.Instance.DeviceToMonitor;
                var catalogService = ServiceLocator.Current.GetInstance<ICatalogCustomService>();
                var iMgLevelService = ServiceLocator.Current.GetInstance<IManagementLevelService>();
                var versionToUse = versioningController.CatalogVersionPlcApplication;
                // Test if version is correct (verify we find the value)
                if (connectedDeviceViewModel != null && connectedDeviceViewModel.Reference != null && iMgLevelService.CheckCatalogCompatibility(versionToUse))
                {
                    // With an empty PLC the application's catalog version does not apply, so the
                    // highest catalog version is used instead.
                    if (ConnectionPollingService.Instance.PlcState == PlcStates.Empty)
                    {
                        versionToUse = iMgLevelService.GetCatalogVersionMax();
                    }

                    // Both paths are then mapped to a compatible catalog version before any value
                    // is loaded.
                    versionToUse = iMgLevelService.GetCatalogCompatibleVersion(versionToUse);
                    // Bit maximum comes from NbRetainBits and word maximum from NbRetainBytes,
                    // both looked up for the connected device's reference.
                    this.MemoryManagementPresenter.MemoryManagementVm.MemoryBitMax = TryParseHelper.TryParseInt(catalogService.LoadValue(versionToUse, connectedDeviceViewModel.Reference, DetailFields.NbRetainBits));
                    this.MemoryManagementPresenter.MemoryManagementVm.MemoryWordMax = TryParseHelper.TryParseInt(catalogService.LoadValue(versionToUse, connectedDeviceViewModel.Reference, DetailFields.NbRetainBytes));
                    // Called after both maxima are assigned, so the ranges are reset against the
                    // new limits.
                    this.MemoryManagementPresenter.MemoryManagementVm.ResetRanges();
                }
            }
        }

        /// <summary>
        /// Handles tree selection events on the UI thread.
        /// </summary>
        private void OnPropertiesTreeSelectionChanged(CommissioningTreeSelectionChangeEventArgs args)
        {
            // A None selection is ignored, so the current view stays.
            if (args.CommissioningTreeItemType != CommissioningTreeItemType.None)
            {
                // The view switches even when no firmware update follows.
                SelectedCommissioningTreeItemType = args.CommissioningTreeItemType;
                // An update starts only when all three hold. For example, RunFirmwareUpdate true
                // with an empty max-version path just changes the view.
                if (args.RunFirmwareUpdate
                    && FirmwareUpdatePresenter.UpdateCommandCanExecute()
                    && !string.IsNullOrEmpty(ConnectionPresenter.VersioningController.GetMaxVersionFirmwarePath()))
                {
                    // The same path checked above is loaded as the firmware file before the update
                    // command runs.
                    FirmwareUpdatePresenter.FirmwareFileName = ConnectionPresenter.VersioningController.GetMaxVersionFirmwarePath();
                    FirmwareUpdatePresenter.UpdateCommandExecute();
                }
            }
        }
        
        /// <summary>
        /// Ignores sender and property name and reads the CPU from CurrentProject at call time, so
        /// it also covers a CPU replaced after construction.
        /// </summary>
        private void Cpu_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // If Cpu has no internal RTC and we are on RTC time mode, go to connection mode: avoid crash
            if (!CurrentProject.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.InternalRtc
                && SelectedCommissioningTreeItemType == CommissioningTreeItemType.RtcTime)
            {
                // Falling back to Connection keeps the RTC view from showing for a CPU without an
                // internal RTC.
                SelectedCommissioningTreeItemType = CommissioningTreeItemType.Connection;
            }
        }
        #endregion
    }
}
