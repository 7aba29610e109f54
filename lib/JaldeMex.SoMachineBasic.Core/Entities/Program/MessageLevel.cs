namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The state of a program element after its check, from none to fatal. The Grafcet editor reads
    /// None as Verbose and Ok as Information: they share one value.
    /// </summary>
    public enum MessageLevel
    {
        None,
        Ok,
        Message,
        Required,
        Warning,
        Error,
        Critical,
        Fatal,
        Verbose = None,
        Information = Ok
    }
}
