using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The information of a device: its reference and the values the catalog gives it.
    /// </summary>
    public class DeviceController : ModuleEditorController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceController"/> class.
        /// </summary>
        public DeviceController(PlcViewModel plcViewModel, DeviceObject device, ConfigurationViewType configurationViewType)
        {
            this.PlcViewModel = plcViewModel;
            this.Device = device ?? this.CurrentProject.HardwareConfiguration.Plc.Cpu;
            this.CurrentConfigurationType = configurationViewType;
            this.DeviceInformationsViewModel = new DeviceInformationsViewModel(new HardwareDeviceViewModel<DeviceObject>(this.Device, DeviceTypeOf(this.Device)), this.Details);
        }

        /// <summary>Gets the information shown.</summary>
        public DeviceInformationsViewModel DeviceInformationsViewModel { get; }

        /// <summary>Gets the view of the controller.</summary>
        public PlcViewModel PlcViewModel { get; }

        /// <summary>Gets the device.</summary>
        public DeviceObject Device { get; }

        /// <summary>
        /// Gets the catalog values of the device, by name.
        /// </summary>
        public IDictionary<string, string> Details
        {
            get
            {
                var item = ServiceLocator.Current.GetInstance<ICatalogueService>().GetCatalogueItem(this.Device.Reference);
                return item == null ? new Dictionary<string, string>() : item.Details;
            }
        }

        private static DeviceType DeviceTypeOf(DeviceObject device)
        {
            return device is CpuDeviceObject ? DeviceType.Cpu : device is CartridgeObject ? DeviceType.Cartridge : DeviceType.Extension;
        }
    }
}
