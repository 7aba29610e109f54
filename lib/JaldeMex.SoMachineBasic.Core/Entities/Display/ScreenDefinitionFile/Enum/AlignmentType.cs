namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum
{
    /// <summary>
    /// The alignment of a text on a display screen.
    /// </summary>
    public enum AlignmentType
    {
        Left,
        Center,
        Right
    }
}
