namespace JaldeMex.Automation.SoMachineBasic.Business.Services
{
    /// <summary>
    /// State of the controller as the connection sees it.
    /// </summary>
    public enum PlcStates
    {
        NotConnected,
        Empty,
        Download,
        Stop,
        Run
    }
}
