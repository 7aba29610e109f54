/*
 * Exposes DiscretOutputController's apply-all and cancel-all logic as WPF commands and reports the
 * selected data object's address, matching the input presenter's structure.
 */
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels
{
    public class DiscretOutputPresenter : DiscretOutputController, IPresenterConfiguration
    {
        private ICommand _applyAllCommand;
        private ICommand _cancelAllCommand;

        public ICommand ApplyAllCommand
        {
            get
            {
                // Built lazily once per presenter; the execute and can-execute handlers come from
                // the base controller.
                return _applyAllCommand ?? (_applyAllCommand = new RelayCommand(ApplyAllCommandExecute, ApplyAllCommandCanExecute));
            }
        }

        public ICommand CancelAllCommand
        {
            get
            {
                return _cancelAllCommand ?? (_cancelAllCommand = new RelayCommand(CancelAllCommandExecute, CancelAllCommandCanExecute));
            }
        }

        /// <summary>
        /// Returns null when no data object is selected.
        /// </summary>
        public string GetSelectedAddress { get { return SelectedDataObjectVm == null ? null : SelectedDataObjectVm.BaseObject.Address; } }

        public DiscretOutputPresenter(DeviceObject source) : base(source)
        {
        }
    }
}
