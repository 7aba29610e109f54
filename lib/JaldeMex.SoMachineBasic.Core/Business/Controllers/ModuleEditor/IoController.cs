using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The analog inputs or outputs of a device, by the view shown: signal, scale, filter and NTC probe.
    /// </summary>
    public class IoController : DataObjectsController<AnalogIo, AnalogIOViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IoController"/> class.
        /// </summary>
        /// <param name="selectedDevice">The device.</param>
        /// <param name="currentViewType">The view: the outputs views show the outputs, the others the inputs.</param>
        public IoController(DeviceObject selectedDevice, ConfigurationViewType currentViewType)
            : base(IsOutputView(currentViewType) ? selectedDevice.AnalogOutputs : selectedDevice.AnalogInputs, io => new AnalogIOViewModel(io))
        {
            this.DeviceSource = selectedDevice;
            this.CurrentConfigurationType = currentViewType;
        }

        /// <summary>
        /// Gets the device.
        /// </summary>
        public DeviceObject DeviceSource { get; }

        /// <summary>
        /// Gets the view shown.
        /// </summary>
        public ConfigurationViewType CurrentViewType
        {
            get { return this.CurrentConfigurationType; }
        }

        /// <summary>
        /// Gets a value indicating whether the filter is a level (TM2 modules) rather than a time.
        /// </summary>
        public bool IsFilterLevelHeader
        {
            get { return CatalogHelper.IsTM2(ServiceLocator.Current.GetInstance<ICatalogueService>().GetCatalogueItem(this.DeviceSource.Reference)); }
        }

        /// <summary>
        /// Gets or sets the selected row.
        /// </summary>
        public AnalogIOViewModel SelectedItem
        {
            get { return this.SelectedDataObjectVm; }
            set { this.SelectedDataObjectVm = value; }
        }

        /// <summary>
        /// Tells whether a row was changed and every row is valid.
        /// </summary>
        public bool ApplyCommandCanExecute()
        {
            return this.ApplyAllCommandCanExecute();
        }

        /// <summary>
        /// Stores the rows in the project.
        /// </summary>
        public void ApplyCommandExecute()
        {
            this.ApplyAllCommandExecute();
        }

        /// <summary>
        /// Tells whether a row was changed.
        /// </summary>
        public bool CancelCommandCanExecute()
        {
            return this.CancelAllCommandCanExecute();
        }

        /// <summary>
        /// Puts the project's values back in the rows.
        /// </summary>
        public void CancelCommandExecute()
        {
            this.CancelAllCommandExecute();
        }

        /// <summary>
        /// The scale goes up (minimum below maximum); an NTC probe has positive R and B values.
        /// </summary>
        public override bool IsValid(AnalogIOViewModel row)
        {
            return row.Minimum < row.Maximum && (row.Type != AnalogIoType.Ntc || (row.R > 0 && row.B > 0));
        }

        private static bool IsOutputView(ConfigurationViewType viewType)
        {
            return new[] { ConfigurationViewType.MasterOutputsView, ConfigurationViewType.AttachedOutputsView, ConfigurationViewType.AnalogOutputs }.Contains(viewType);
        }
    }
}
