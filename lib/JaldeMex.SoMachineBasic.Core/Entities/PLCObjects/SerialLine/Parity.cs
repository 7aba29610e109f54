namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>
    /// The parity of a serial line.
    /// </summary>
    public enum Parity
    {
        None,
        Even,
        Odd
    }
}
