namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// The application's context as a service: the project being edited.
    /// </summary>
    public interface ISoMachineBasicContext
    {
        /// <summary>
        /// Gets the current project.
        /// </summary>
        SoMachineBasicProject CurrentProject { get; }
    }
}
