namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The views of the program workspace.
    /// </summary>
    public enum WorkspaceViewType
    {
        Program
    }
}
