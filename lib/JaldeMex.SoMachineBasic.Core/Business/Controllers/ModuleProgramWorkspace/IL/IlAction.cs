namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL
{
    /// <summary>
    /// A clipboard action on IL lines, which the rung view shows with its cue.
    /// </summary>
    public enum IlAction
    {
        Copy,
        Cut,
        Paste
    }
}
