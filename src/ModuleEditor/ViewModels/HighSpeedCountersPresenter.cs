/*
 * Exposes the high speed counter controller's apply and cancel actions as lazily created, cached
 * commands for both all counters and the selected counter. It also reports the address of the
 * selected data object. The device passed to the constructor is handed straight to the base
 * controller.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels
{
    public class HighSpeedCountersPresenter : HighSpeedCounterController, IPresenterConfiguration
    {
        #region Private Fields

        /// <summary>
        /// Each command backing field stays null until its property is first read.
        /// </summary>
        private ICommand _applyAllCommand;
        private ICommand _cancelAllCommand;

        private ICommand _applySelectedCommand;
        private ICommand _cancelSelectedCommand;

        #endregion Private Fields


        public HighSpeedCountersPresenter(DeviceObject source): base(source)
        {            
        }

        public ICommand ApplyAllCommand
        {
            get
            {
                // Created on first read and reused afterwards; the enable check is
                // ApplyAllCommandCanExecute from the base controller.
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
        
        public ICommand ApplySelectedCommand
        {
            get
            {
                return _applySelectedCommand ?? (_applySelectedCommand = new RelayCommand(ApplySelectedCommandExecute, ApplySelectedCommandCanExecute));
            }
        }
        
        public ICommand CancelSelectedCommand
        {
            get
            {
                return _cancelSelectedCommand ?? (_cancelSelectedCommand = new RelayCommand(CancelSelectedCommandExecute, CancelSelectedCommandCanExecute));
            }
        }

        /// <summary>
        /// Returns the address of the base object behind the selected data object view model.
        /// </summary>
        public string GetSelectedAddress
        {

            get
            {
                // Returns null when no data object is selected, instead of reading BaseObject from
                // a null reference.
                if (SelectedDataObjectVm == null)
                {
                    return null;
                }
                return SelectedDataObjectVm.BaseObject.Address;
            }
        }
    }
}
