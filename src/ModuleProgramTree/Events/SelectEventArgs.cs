using System;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.Events
{
    /// <summary>
    /// Base class for select events.
    /// </summary>
    public abstract class SelectEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        protected SelectEventArgs(PouTreeItemViewModel selectedItem)
        {
            PouTreeItemViewModel = selectedItem;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        protected SelectEventArgs(RungTreeItemViewModel selectedItem)
        {
            RungTreeItemViewModel = selectedItem;
        }

        public PouTreeItemViewModel PouTreeItemViewModel { get; private set; }
        public RungTreeItemViewModel RungTreeItemViewModel { get; private set; }
    }
}
