using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels
{
    /// <summary>
    /// A row editing a digital input: a copy of its values until they are applied.
    /// </summary>
    public class DiscretInputViewModel : DiscretInput, IDataObjectViewModel<DiscretInput>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiscretInputViewModel"/> class.
        /// </summary>
        /// <param name="baseObject">The object of the project.</param>
        public DiscretInputViewModel(DiscretInput baseObject)
        {
            this.BaseObject = baseObject;
            this.CopyValuesFrom(baseObject);
        }

        /// <inheritdoc />
        public DiscretInput BaseObject { get; }
    }
}
