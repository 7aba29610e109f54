using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// A row of the constant words grid, with the constant's value.
    /// </summary>
    public class WordObjectViewModel : DataConfigurationViewModelBase
    {
        /// <summary>
        /// Initializes a new row on a constant word of the project.
        /// </summary>
        public WordObjectViewModel(WordObject source)
            : base(source)
        {
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public short Value
        {
            get { return ((WordObject)this.BaseObject).Value; }
            set { ((WordObject)this.BaseObject).Value = value; }
        }
    }
}
