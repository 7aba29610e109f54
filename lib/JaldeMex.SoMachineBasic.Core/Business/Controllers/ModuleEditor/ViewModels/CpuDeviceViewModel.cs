using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// The CPU as the views show it.
    /// </summary>
    public class CpuDeviceViewModel : HardwareDeviceViewModel<DeviceObject>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CpuDeviceViewModel"/> class.
        /// </summary>
        public CpuDeviceViewModel(CpuDeviceObject cpu)
            : base(cpu, DeviceType.Cpu)
        {
        }
    }
}
