namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// The edge on which an input or a threshold triggers its event; None when it triggers none.
    /// </summary>
    public enum TriggerEventTypeEnum
    {
        None,
        RisingEdge,
        FallingEdge,
        BothEdges
    }
}
