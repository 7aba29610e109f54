using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels
{
    /// <summary>
    /// A row editing a pulse generator: a copy of its values until they are applied.
    /// </summary>
    public class PulseTrainOutputViewModel : PulseGeneratorAdvancedViewModel, IDataObjectViewModel<PulseTrainOutput>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PulseTrainOutputViewModel"/> class.
        /// </summary>
        /// <param name="baseObject">The object of the project.</param>
        public PulseTrainOutputViewModel(PulseTrainOutput baseObject)
        {
            this.BaseObject = baseObject;
            this.CopyValuesFrom(baseObject);
        }

        /// <inheritdoc />
        public PulseTrainOutput BaseObject { get; }

        /// <summary>
        /// Gets the view model of the generator's assistant: the row itself.
        /// </summary>
        public PulseGeneratorAdvancedViewModel AdvancedViewModel
        {
            get { return this; }
        }
    }
}
