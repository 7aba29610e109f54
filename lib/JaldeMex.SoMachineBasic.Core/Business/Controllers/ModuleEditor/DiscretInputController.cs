using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The digital inputs of a device: filter, latch, run/stop, symbol and comment.
    /// </summary>
    public class DiscretInputController : DataObjectsController<DiscretInput, DiscretInputViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscretInputController"/> class.
        /// </summary>
        /// <param name="source">The device.</param>
        public DiscretInputController(DeviceObject source)
            : base(source.DigitalInputs, input => new DiscretInputViewModel(input))
        {
            this.Source = source;
        }

        /// <summary>
        /// Gets the device.
        /// </summary>
        public DeviceObject Source { get; }

        /// <summary>
        /// A filter lasts 0, 3 or 12 ms.
        /// </summary>
        public override bool IsValid(DiscretInputViewModel row)
        {
            return row.Filter == 0 || row.Filter == 3 || row.Filter == 12;
        }
    }
}
