namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings
{
    /// <summary>
    /// The instruction-list editor's sizes.
    /// </summary>
    public static class ILEditorSettings
    {
        /// <summary>
        /// The height of a line of the IL editor, in pixels.
        /// </summary>
        public const double InstructionLineHeight = 20;
    }
}
