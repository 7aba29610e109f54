namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug
{
    /// <summary>
    /// A message of the program messages view (a conversion's errors are given to the rung view as such).
    /// </summary>
    public abstract class DebugMessageViewModelBase
    {
    }
}
