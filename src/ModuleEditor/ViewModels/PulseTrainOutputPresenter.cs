/*
 * Exposes a pulse train output controller to the view as a presenter. It adds four commands, two
 * for the selected item and two for all items, each pairing execute and can-execute methods
 * inherited from the base controller, plus the address of the selected data object.
 */
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels
{
    /// <summary>
    /// Pulsetrain output presenter class
    /// </summary>
    public class PulseTrainOutputPresenter : PulseTrainOutputController, IPresenterConfiguration
    {
        #region Fields

        private ICommand _applyAllCommand;
        private ICommand _cancelAllCommand;
        private ICommand _applySelectedCommand;
        private ICommand _cancelSelectedCommand;

        #endregion

        #region Construction

        public PulseTrainOutputPresenter(DeviceObject source)
            : base(source)
        {
        }

        #endregion

        #region Public properties
        #region Commands

        /// <summary>
        /// Each command field is filled on first read and returned unchanged afterwards, so every
        /// binding gets the same command instance.
        /// </summary>
        public ICommand ApplySelectedCommand
        {
            get { return _applySelectedCommand ?? (_applySelectedCommand = new RelayCommand(ApplySelectedCommandExecute, ApplySelectedCommandCanExecute)); }
        }

        public ICommand CancelSelectedCommand
        {
            get { return _cancelSelectedCommand ?? (_cancelSelectedCommand = new RelayCommand(CancelSelectedCommandExecute, CancelSelectedCommandCanExecute)); }
        }

        /// <summary>
        /// The All commands mirror the Selected ones but call the base controller's ApplyAll and
        /// CancelAll methods.
        /// </summary>
        public ICommand ApplyAllCommand
        {
            get { return _applyAllCommand ?? (_applyAllCommand = new RelayCommand(ApplyAllCommandExecute, ApplyAllCommandCanExecute)); }
        }

        public ICommand CancelAllCommand
        {
            get { return _cancelAllCommand ?? (_cancelAllCommand = new RelayCommand(CancelAllCommandExecute, CancelAllCommandCanExecute)); }
        }
        #endregion

        public string GetSelectedAddress
        {
            get
            {
                // Null means no data object is selected; otherwise the address comes from the
                // selected view model's underlying PLC object.
                return SelectedDataObjectVm == null ? null : SelectedDataObjectVm.BaseObject.Address;
            }
        }
        #endregion
    }
}
