using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels
{
    /// <summary>
    /// A row editing a high-speed counter: a copy of its values until they are applied.
    /// </summary>
    public class HighSpeedCounterViewModel : HighSpeedCounter, IDataObjectViewModel<HighSpeedCounter>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HighSpeedCounterViewModel"/> class.
        /// </summary>
        /// <param name="baseObject">The object of the project.</param>
        public HighSpeedCounterViewModel(HighSpeedCounter baseObject)
        {
            this.BaseObject = baseObject;
            this.CopyValuesFrom(baseObject);
        }

        /// <inheritdoc />
        public HighSpeedCounter BaseObject { get; }
    }
}
