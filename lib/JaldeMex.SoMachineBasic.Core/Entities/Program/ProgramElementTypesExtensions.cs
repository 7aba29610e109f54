namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// Rules on the kinds of program elements and tools.
    /// </summary>
    public static class ProgramElementTypesExtensions
    {
        /// <summary>
        /// Tells whether a tool draws or erases links cell by cell (with the mouse or the arrow keys)
        /// rather than placing an element.
        /// </summary>
        public static bool IsDrawingTool(this ProgramElementTypes tool)
        {
            return tool == ProgramElementTypes.MultipleLinks || tool == ProgramElementTypes.EraseLinks
                || tool == ProgramElementTypes.FreeDrawing || tool == ProgramElementTypes.DrawAnywhere;
        }
    }
}
