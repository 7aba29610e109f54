namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums
{
    /// <summary>
    /// The time base of a timer: the unit its preset counts.
    /// </summary>
    public enum TimerTimeBaseEnum
    {
        TB1ms,
        TB10ms,
        TB100ms,
        TB1s,
        TB1min
    }
}
