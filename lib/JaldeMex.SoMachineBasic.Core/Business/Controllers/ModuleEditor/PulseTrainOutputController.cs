using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The pulse generators of the CPU.
    /// </summary>
    public class PulseTrainOutputController : DataObjectsController<PulseTrainOutput, PulseTrainOutputViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PulseTrainOutputController"/> class.
        /// </summary>
        /// <param name="source">The CPU.</param>
        public PulseTrainOutputController(DeviceObject source)
            : base(((CpuDeviceObject)source).PulseTrainOutputs, pto => new PulseTrainOutputViewModel(pto))
        {
            this.Source = source;
        }

        /// <summary>
        /// Gets the CPU.
        /// </summary>
        public DeviceObject Source { get; }

        /// <summary>
        /// Software limits in force keep the low limit below the high one.
        /// </summary>
        public override bool IsValid(PulseTrainOutputViewModel row)
        {
            return !row.SwLimitsEnabled || row.SoftwareLowLimit < row.SoftwareHighLimit;
        }
    }
}
