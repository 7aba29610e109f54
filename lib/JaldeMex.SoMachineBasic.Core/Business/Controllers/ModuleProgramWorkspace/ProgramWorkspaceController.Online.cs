using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Services;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// What the object grids ask of the workspace online: whether they are read-only, whether a change
    /// can be sent to the controller, and how the constant memory is shown.
    /// </summary>
    public partial class ProgramWorkspaceController
    {
        private bool _connectedAndSync;

        /// <inheritdoc />
        public bool IsLockedOrConnected
        {
            get { return !this.IsNotProtected || this.ApplicationContext.IsConnected; }
        }

        /// <inheritdoc />
        public bool CanSendConfigurationModificationOnline()
        {
            return this.ApplicationContext.ConnectedAndSync && !this.ApplicationContext.OperationInProgress && ConnectionPollingService.Instance.Device != null;
        }
    }
}
