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

        /// <summary>
        /// Gets the view model of the counter's assistant: the row itself.
        /// </summary>
        public HighSpeedCounterViewModel HscAdvancedViewModel
        {
            get { return this; }
        }

        /// <summary>
        /// Gets a value indicating whether the row differs from the project's counter.
        /// </summary>
        public bool Dirty
        {
            get { return !this.BaseObject.HasSameValues(this); }
        }

        /// <summary>
        /// Gets a value indicating whether the row or its assistant differs from the project's counter.
        /// </summary>
        public bool DeepDirty
        {
            get { return this.Dirty; }
        }

        /// <summary>
        /// Puts the project's values back in the row.
        /// </summary>
        public void SetClean()
        {
            this.CopyValuesFrom(this.BaseObject);
        }

        /// <summary>
        /// Puts the project's values back in the row and its assistant.
        /// </summary>
        public void CleanInDepth()
        {
            this.SetClean();
        }

        /// <summary>
        /// Tells the views that every value of the row may have changed.
        /// </summary>
        public void CleanCurrentViewModel()
        {
            this.RaisePropertyChanged(null);
        }
    }
}
