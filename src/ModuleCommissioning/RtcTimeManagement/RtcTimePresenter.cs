/*
 * Exposes an RTC time controller to a WPF view. It adds a lazily built Apply command that routes
 * to the controller's own apply methods, and records the view that reports itself loaded as
 * AttachedView.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.RtcTimeManagement
{
    using System.Windows.Input;
    using Common;
    using CustomerSoftware.Pace.ShellToolkit.ViewModel;
    using Presenters.Common;
    using Resources;
    using Business.Controllers.ModuleCommissioning.RtcTime;

    /// <summary>
    /// RtcTime user control presenter
    /// </summary>
    public class RtcTimePresenter : RtcTimeController
    {
        #region Fields
        /// <summary>
        /// the Apply command
        /// </summary>
        private ICommand _applyCommand;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the Apply command.
        /// </summary>
        /// <value>
        /// The Apply command.
        /// </value>
        public ICommand ApplyCommand
        {
            get
            {
                // The command is built on first read and then reused, so every binding to
                // ApplyCommand gets the same instance.
                if (this._applyCommand == null)
                {
                    this._applyCommand = new RelayCommand(this.ApplyCommandExecute, this.ApplyCommandCanExecute);
                }

                return this._applyCommand;
            }
        }

        #endregion

        #region Public Methods

        public void OnViewLoaded(IRtcTimeView rtcTimeView)
        {
            // RtcTimeView calls this once it has loaded, so AttachedView stays unset until then.
            this.AttachedView = rtcTimeView;
        }

        #endregion
    }
}
