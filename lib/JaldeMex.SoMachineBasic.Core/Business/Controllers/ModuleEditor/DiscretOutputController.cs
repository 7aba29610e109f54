using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The digital outputs of a device: fallback value, symbol and comment.
    /// </summary>
    public class DiscretOutputController : DataObjectsController<DigitalOutput, DiscretOutputViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscretOutputController"/> class.
        /// </summary>
        /// <param name="source">The device.</param>
        public DiscretOutputController(DeviceObject source)
            : base(source.DigitalOutputs, output => new DiscretOutputViewModel(output))
        {
            this.Source = source;
        }

        /// <summary>
        /// Gets the device.
        /// </summary>
        public DeviceObject Source { get; }
    }
}
