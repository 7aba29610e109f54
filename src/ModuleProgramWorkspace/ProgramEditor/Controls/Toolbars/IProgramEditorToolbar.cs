/*
 * Declares a program editor toolbar that exposes its IlLadderController and three menu groups:
 * function blocks, Xor and other. Each group has a header and a first item.
 */
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars
{
    public interface IProgramEditorToolbar
    {
        IlLadderController IlLadderController { get; }
        MenuItem FunctionBlocksMenuHeader { get; }
        MenuItem XorMenuHeader { get; }
        MenuItem OtherMenuHeader { get; }
        MenuItem FirstFunctionBlockMenuItem { get; }
        MenuItem FirstXorMenuItem { get; }
        MenuItem FirstOtherMenuItem { get; }
    }
}
