namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The state of a program element after its check, from none to fatal. The Grafcet editor reads
    /// None as Verbose: they share one value.
    /// </summary>
    public enum MessageLevel
    {
        None,
        Ok,
        Message,
        Information,
        Required,
        Warning,
        Error,
        Critical,
        Fatal,
        SimulationError,
        Verbose = None
    }
}
