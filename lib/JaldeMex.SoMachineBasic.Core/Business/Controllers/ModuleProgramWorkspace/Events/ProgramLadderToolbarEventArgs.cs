using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Events
{
    /// <summary>
    /// Asks the ladder toolbars to run an action (open one of their menus).
    /// </summary>
    public class ProgramLadderToolbarEventArgs : EventArgs
    {
        public ProgramLadderToolbarEventArgs(LadderAction ladderAction)
        {
            this.LadderAction = ladderAction;
        }

        /// <summary>
        /// Gets the action asked for.
        /// </summary>
        public LadderAction LadderAction { get; private set; }
    }
}
