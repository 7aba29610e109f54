using System;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ApplicationContext
{
    /// <summary>
    /// State of the application shared by the modules.
    /// </summary>
    public partial class ApplicationContext : EntityBase, IApplicationContext
    {
        private bool _isConnected;
        private bool _operationInProgress;
        private bool _isSimuLaunched;
        private bool _isRunning;

        /// <inheritdoc />
        public event EventHandler<ProgramStatusEventArgs> ProgramStatusChanged;

        /// <inheritdoc />
        public bool IsConnected
        {
            get { return this._isConnected; }
            set { this.SetValue(ref this._isConnected, value, "IsConnected"); }
        }

        /// <inheritdoc />
        public bool OperationInProgress
        {
            get { return this._operationInProgress; }
            set { this.SetValue(ref this._operationInProgress, value, "OperationInProgress"); }
        }

        /// <inheritdoc />
        public bool IsSimuLaunched
        {
            get { return this._isSimuLaunched; }
            set { this.SetValue(ref this._isSimuLaunched, value, "IsSimuLaunched"); }
        }

        /// <inheritdoc />
        public bool IsRunning
        {
            get { return this._isRunning; }
            set { this.SetValue(ref this._isRunning, value, "IsRunning"); }
        }

        /// <inheritdoc />
        public bool CanEditConfiguration
        {
            get { return !SoMachineBasicContext.Instance.CurrentProject.IsPasswordLocked; }
        }

        /// <inheritdoc />
        public void RaiseProgramStatusChanged(ProgramStatusEventArgs args)
        {
            var handler = this.ProgramStatusChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}
