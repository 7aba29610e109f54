using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    /// <summary>
    /// The members of the program workspace presenter (the program editor issue's ProgramWorkspacePresenter*.cs)
    /// that the Grafcet editor calls, until those files are in the build: this file goes then.
    /// </summary>
    public partial class ProgramWorkspacePresenter : ProgramWorkspaceController
    {
        /// <summary>
        /// Gets or sets the view the workspace shows.
        /// </summary>
        public WorkspaceViewType DisplayedView { get; set; }
    }
}
