namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum
{
    /// <summary>
    /// What starts an event of the display: a key of the whole application (global) or of a page
    /// (local), a monitored value, a press, a data push or the start of a transfer.
    /// </summary>
    public enum EventType
    {
        Global,
        Local,
        Monitor,
        Press,
        DataPush,
        TransferStart,
        SelectedIndex
    }
}
