using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.Events
{
    /// <summary>
    /// Single selection event
    /// </summary>
    public class SingleSelectEventArgs : SelectEventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        public SingleSelectEventArgs(PouTreeItemViewModel selectedItem)
            : base(selectedItem)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        public SingleSelectEventArgs(RungTreeItemViewModel selectedItem)
            : base(selectedItem)
        {
        }
    }
}
