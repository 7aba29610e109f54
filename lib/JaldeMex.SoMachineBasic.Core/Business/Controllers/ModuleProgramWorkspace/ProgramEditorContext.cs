using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The state of the program editor that its views share: the tool selected in the toolbars.
    /// </summary>
    public static class ProgramEditorContext
    {
        public static ProgramElementTypes SelectedTool { get; set; }
    }
}
