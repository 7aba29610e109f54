using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder
{
    /// <summary>
    /// A cell of a rung's ladder grid, and the kind of element meant for it.
    /// </summary>
    public class LadderCell
    {
        public int Row { get; set; }

        public int Column { get; set; }

        public ProgramElementTypes Type { get; set; }
    }
}
