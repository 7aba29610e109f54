using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels
{
    /// <summary>
    /// This class is used to define the IO inputs and outputs
    /// </summary>
    public class IoPresenter : IoController, IPresenterConfiguration
    {
        #region Fields

        private ICommand _applyAllCommand;
        private ICommand _cancelAllCommand;

        #endregion

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="selectedDevice">selected device</param>
        /// <param name="currentViewType">current type of configuration view</param>
        public IoPresenter(DeviceObject selectedDevice, ConfigurationViewType currentViewType)
            : base(selectedDevice, currentViewType)
        {
        }
        #endregion

        #region Public properties
        #region Commands

        /// <summary>
        /// Gets the ApplyAllCommand.
        /// </summary>
        public ICommand ApplyAllCommand
        {
            get { return _applyAllCommand ?? (_applyAllCommand = new RelayCommand(ApplyCommandExecute, ApplyCommandCanExecute)); }
        }

        /// <summary>
        /// Gets the CancelAllCommand.
        /// </summary>
        public ICommand CancelAllCommand
        {
            get { return _cancelAllCommand ?? (_cancelAllCommand = new RelayCommand(CancelCommandExecute, CancelCommandCanExecute)); }
        }
        #endregion
        
        /// <summary>
        /// Helper to get selected address
        /// </summary>
        public string GetSelectedAddress
        {
            get
            {
                if (SelectedItem == null)
                {
                    return null;
                }

                return ((BasePlcObject)SelectedItem.Source).Address;
            }
        }

        #endregion
    }
}
