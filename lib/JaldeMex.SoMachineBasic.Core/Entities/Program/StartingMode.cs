namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The state of the application when the controller starts.
    /// </summary>
    public enum StartingMode
    {
        StartInPreviousState,
        StartInStop,
        StartInRun
    }
}
