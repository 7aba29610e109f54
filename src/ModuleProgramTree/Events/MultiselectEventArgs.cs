using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.Events
{
    /// <summary>
    /// Multiple selection event.
    /// </summary>
    public class MultiselectEventArgs : SelectEventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        /// <param name="isShiftSelect">true When the selection is made with shift key already pressed.</param>
        public MultiselectEventArgs(PouTreeItemViewModel selectedItem, bool isShiftSelect = false)
            : base(selectedItem)
        {
            IsShiftSelect = isShiftSelect;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        /// <param name="isShiftSelect">true When the selection is made with shift key already pressed.</param>
        public MultiselectEventArgs(RungTreeItemViewModel selectedItem, bool isShiftSelect = false)
            : base(selectedItem)
        {
            IsShiftSelect = isShiftSelect;
        }

        /// <summary>
        /// Shift selection.
        /// </summary>
        public bool IsShiftSelect { get; private set; }
    }
}
