namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum
{
    /// <summary>
    /// The drawing tool selected in the display editor.
    /// </summary>
    public enum ToolsType
    {
        None,
        Pointer,
        HorizontalLine,
        VerticalLine,
        Rectangle,
        Text,
        IO,
        Memory,
        Content,
        VuMeter,
        BarGraph,
        Scroll,

        /// <summary>The pointer, under the name the editor's canvas selects with.</summary>
        Selection = Pointer
    }
}
