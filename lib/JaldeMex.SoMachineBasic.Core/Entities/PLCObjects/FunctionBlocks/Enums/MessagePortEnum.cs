namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums
{
    /// <summary>
    /// The port a message block sends on.
    /// </summary>
    public enum MessagePortEnum
    {
        None,
        Serial1,
        Serial2,
        Ethernet
    }
}
