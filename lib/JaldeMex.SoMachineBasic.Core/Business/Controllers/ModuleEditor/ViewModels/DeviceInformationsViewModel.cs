using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// The information of a device: the device and its catalog values.
    /// </summary>
    public class DeviceInformationsViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceInformationsViewModel"/> class.
        /// </summary>
        public DeviceInformationsViewModel(HardwareDeviceViewModel<DeviceObject> hardwareDeviceViewModel, IDictionary<string, string> details)
        {
            this.HardwareDeviceViewModel = hardwareDeviceViewModel;
            this.Details = details;
        }

        /// <summary>Gets the device.</summary>
        public HardwareDeviceViewModel<DeviceObject> HardwareDeviceViewModel { get; }

        /// <summary>Gets the catalog values, by name.</summary>
        public IDictionary<string, string> Details { get; }
    }
}
