using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.FirmwareUpdate;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.FirmwareUpdate
{
    public class FirmwareUpdatePresenter : FirmwareUpdateController
    {
        /// <summary>
        /// Provides the Command to update the firmware.
        /// </summary>
        public ICommand UpdateCommand
        {
            get
            {
                return _updateCommand ?? (_updateCommand = new RelayCommand(UpdateCommandExecute, UpdateCommandCanExecute));
            }
        }
        private ICommand _updateCommand;

        /// <summary>
        /// Provides the Command to reset current updating informations and restore previous settings.
        /// </summary>
        public ICommand ResetCommand
        {
            get
            {
                return _resetCommand ?? (_resetCommand = new RelayCommand(ResetCommandExecute, ResetCommandCanExecute));
            }
        }
        private ICommand _resetCommand;

        /// <summary>
        /// Provides the Command to change the firmware file path.
        /// </summary>
        public ICommand ChangeFilePathCommand
        {
            get
            {
                return _changeFilePathCommand ?? (_changeFilePathCommand = new RelayCommand(ChangeFilePathCommandExecute, ChangeFilePathCommandCanExecute));
            }
        }
        private ICommand _changeFilePathCommand;

        /// <summary>
        /// Called when [view loaded].
        /// </summary>
        /// <param name="firmwareUpdateView"></param>
        public void OnViewLoaded(IFirmwareUpdateView firmwareUpdateView)
        {
            AttachedView = firmwareUpdateView;
            ShowPendingMessage();
        }
    }
}
