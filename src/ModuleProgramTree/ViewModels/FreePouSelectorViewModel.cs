/*
 * Holds a list of subroutine view models and the one currently selected, raising change
 * notification on the selection so a bound view can follow it. UnsubscribeEvent releases all of
 * them and empties the view model.
 */
using System.Collections.Generic;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    public class FreePouSelectorViewModel : ViewModelBase, IReleaseEvent
    {
        private SubroutineViewModel _selectedItem;
        public ICommand MouseDoubleClickCommand { get; set; }


        public SubroutineViewModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;
                // Notifies on every set, even when the same item is set again.
                OnPropertyChanged("SelectedItem");
            }
        }

        public List<SubroutineViewModel> Items { get; private set; }

        public FreePouSelectorViewModel()
        {
            // Items starts empty and its setter is private, so callers fill this list in place and
            // it is not null when UnsubscribeEvent loops over it.
            Items = new List<SubroutineViewModel>();
        }


        public void UnsubscribeEvent()
        {
            if (SelectedItem != null)
            {
                SelectedItem.UnsubscribeEvent();
            }

            foreach (var item in Items)
            {
                item.UnsubscribeEvent();
            }

            Items.Clear();

            // Clearing the selection last raises one more SelectedItem notification, with null.
            SelectedItem = null;
        }
    }
}
