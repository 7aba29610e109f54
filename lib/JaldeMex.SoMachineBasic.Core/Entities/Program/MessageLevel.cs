namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The level of a message on the project.
    /// </summary>
    public enum MessageLevel
    {
        None,
        Information,
        Warning,
        Error,
        Critical,
        Fatal
    }
}
