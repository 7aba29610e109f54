namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// The kind of items a virtualizing grid shows.
    /// </summary>
    public enum VirtualizableElement
    {
        Generic,
        InstructionLine
    }
}
