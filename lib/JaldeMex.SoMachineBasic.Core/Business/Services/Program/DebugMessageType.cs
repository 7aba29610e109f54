namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    /// <summary>
    /// The program messages shown: none but the plain messages, the warnings, the errors, or all.
    /// </summary>
    public enum DebugMessageType
    {
        None,
        Warning,
        Error,
        All
    }
}
