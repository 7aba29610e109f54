using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection
{
    /// <summary>
    /// Chooses the functional level the project is downloaded with, beside that of the
    /// controller's application.
    /// </summary>
    public class DownloadSettingsController : BaseController<IDownloadSettingsView>
    {
        private ManagementLevel _selectedLevel;

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadSettingsController"/> class.
        /// </summary>
        public DownloadSettingsController(ManagementLevel plcApplicationManagementLevel)
        {
            this.PlcApplicationManagementLevel = plcApplicationManagementLevel;
            this.Levels = Enum.GetValues(typeof(ManagementLevel)).Cast<ManagementLevel>().Where(l => l != ManagementLevel.Undefined).Distinct().ToList();
            this._selectedLevel = SoMachineBasicContext.Instance.CurrentProject.ManagementLevel;
        }

        /// <summary>Gets the functional level of the controller's application.</summary>
        public ManagementLevel PlcApplicationManagementLevel { get; private set; }

        /// <summary>Gets the functional levels.</summary>
        public IList<ManagementLevel> Levels { get; private set; }

        /// <summary>Gets or sets the level chosen.</summary>
        public ManagementLevel SelectedLevel
        {
            get { return this._selectedLevel; }
            set { this._selectedLevel = value; this.RaisePropertyChanged("SelectedLevel"); }
        }

        /// <summary>Tells whether the chosen level differs from the project's.</summary>
        public bool ApplyCommandCanExcecute()
        {
            return this._selectedLevel != SoMachineBasicContext.Instance.CurrentProject.ManagementLevel;
        }

        /// <summary>Gives the project the chosen level and closes the window.</summary>
        public void ApplyCommandExcecute()
        {
            SoMachineBasicContext.Instance.CurrentProject.ManagementLevel = this._selectedLevel;
            this.Close();
        }

        /// <summary>The window can always be left.</summary>
        public bool CancelCommandCanExcecute()
        {
            return true;
        }

        /// <summary>Closes the window, leaving the project's level.</summary>
        public void CancelCommandExecute()
        {
            this.Close();
        }

        private void Close()
        {
            if (this.AttachedView != null)
            {
                this.AttachedView.NotifyClosePopup();
            }
        }
    }
}
