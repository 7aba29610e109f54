/*
 * Exposes the Download Settings controller's apply and cancel logic as WPF commands for binding.
 * The presenter adds no behaviour of its own: each command wraps execute and can-execute methods
 * inherited from DownloadSettingsController, and the management level is passed straight to the
 * base constructor.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection.DownloadSettings
{
    using System.Windows.Input;

    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

    /// <summary>
    ///  The Download Settings Presenter.
    /// </summary>
    public class DownloadSettingsPresenter : DownloadSettingsController
    {
        /// <summary>
        /// Apply command
        /// </summary>
        private RelayCommand _applyCommand;

        /// <summary>
        /// Cancel command
        /// </summary>
        private RelayCommand _cancelCommand;                

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadSettingsPresenter"/> class.
        /// </summary>
        /// <param name="plcApplicationManagementLevel">The application management level.</param>
        public DownloadSettingsPresenter(ManagementLevel plcApplicationManagementLevel)
            : base(plcApplicationManagementLevel)
        {
        }        

        /// <summary>
        /// Gets the apply command.
        /// </summary>
        /// <value>The apply command.</value>
        public ICommand ApplyCommand
        {
            get
            {
                // The command is created on first access and cached, so every binding gets the
                // same instance, with its enabled state coming from ApplyCommandCanExcecute in the
                // base class.
                return _applyCommand
                     ?? (_applyCommand = new RelayCommand(ApplyCommandExcecute, ApplyCommandCanExcecute));
            }
        }

        /// <summary>
        /// Gets the Cancel command.
        /// </summary>
        /// <value>The Cancel command.</value>
        public ICommand CancelCommand
        {
            get
            {
                // Created lazily and cached like ApplyCommand, wrapping the base cancel methods.
                return _cancelCommand
                     ?? (_cancelCommand = new RelayCommand(CancelCommandExecute, CancelCommandCanExcecute));
            }
        }
    }
}
