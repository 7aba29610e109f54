namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// The context of the application: the current project.
    /// </summary>
    public interface ISoMachineBasicContext
    {
        SoMachineBasicProject CurrentProject { get; }
    }
}
