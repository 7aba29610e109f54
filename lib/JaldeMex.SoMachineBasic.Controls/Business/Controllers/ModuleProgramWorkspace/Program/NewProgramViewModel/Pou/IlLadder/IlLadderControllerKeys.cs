using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder
{
    /// <summary>
    /// The arrow keys of the ladder editor (a WPF type, hence here) as directions of the IL/ladder controller.
    /// </summary>
    public static class IlLadderControllerKeys
    {
        /// <summary>
        /// Runs an arrow key in the ladder of the selected rung; other keys do nothing.
        /// </summary>
        public static void UpdateLadderSelection(this IlLadderController controller, Key key)
        {
            var direction = key == Key.Left ? DrawingDirection.Left
                : key == Key.Right ? DrawingDirection.Right
                : key == Key.Up ? DrawingDirection.Up
                : key == Key.Down ? DrawingDirection.Down : DrawingDirection.None;
            if (direction != DrawingDirection.None)
            {
                controller.UpdateLadderSelection(direction);
            }
        }
    }
}
