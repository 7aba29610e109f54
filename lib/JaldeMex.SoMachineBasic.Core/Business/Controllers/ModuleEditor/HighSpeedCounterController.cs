using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The high-speed counters of the CPU.
    /// </summary>
    public class HighSpeedCounterController : DataObjectsController<HighSpeedCounter, HighSpeedCounterViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HighSpeedCounterController"/> class.
        /// </summary>
        /// <param name="source">The CPU.</param>
        public HighSpeedCounterController(DeviceObject source)
            : base(((CpuDeviceObject)source).HighSpeedCounters, counter => new HighSpeedCounterViewModel(counter))
        {
            this.Source = source;
        }

        /// <summary>
        /// Gets the CPU.
        /// </summary>
        public DeviceObject Source { get; }

        /// <summary>
        /// A counter's preset is a word (0 to 65535); a frequency meter counts over 100 ms or 1 s.
        /// </summary>
        public override bool IsValid(HighSpeedCounterViewModel row)
        {
            if (row.Type == HscType.FrequencyMeter)
            {
                return row.TimeBase == 100 || row.TimeBase == 1000;
            }

            return row.Preset >= 0 && row.Preset <= 65535;
        }
    }
}
