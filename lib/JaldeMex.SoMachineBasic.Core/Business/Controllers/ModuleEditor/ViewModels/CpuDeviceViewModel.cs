using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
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
        /// <param name="cpu">The CPU.</param>
        /// <param name="catalogItem">The CPU's catalog item (its ports, as the hardware tree gives them), null when unknown.</param>
        public CpuDeviceViewModel(CpuDeviceObject cpu, Device catalogItem)
            : base(cpu, DeviceType.Cpu)
        {
            var serialLines = CatalogHelper.GetSerialLineNumber(catalogItem);
            this.HasSerialLine1 = serialLines > 0;
            this.HasSerialLine2 = serialLines > 1;
            this.HasEthernet = catalogItem != null && catalogItem.GetInt(DetailFields.ethernet) > 0;
        }

        /// <summary>Gets a value indicating whether the CPU has a first serial line.</summary>
        public bool HasSerialLine1 { get; private set; }

        /// <summary>Gets a value indicating whether the CPU has a second serial line.</summary>
        public bool HasSerialLine2 { get; private set; }

        /// <summary>Gets a value indicating whether the CPU has an Ethernet port.</summary>
        public bool HasEthernet { get; private set; }
    }
}
