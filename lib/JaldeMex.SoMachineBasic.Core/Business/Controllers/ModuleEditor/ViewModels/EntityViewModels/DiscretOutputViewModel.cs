using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels
{
    /// <summary>
    /// A row editing a digital output: a copy of its values until they are applied.
    /// </summary>
    public class DiscretOutputViewModel : DigitalOutput, IDataObjectViewModel<DigitalOutput>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscretOutputViewModel"/> class.
        /// </summary>
        /// <param name="baseObject">The object of the project.</param>
        public DiscretOutputViewModel(DigitalOutput baseObject)
        {
            this.BaseObject = baseObject;
            this.CopyValuesFrom(baseObject);
        }

        /// <inheritdoc />
        public DigitalOutput BaseObject { get; }
    }
}
