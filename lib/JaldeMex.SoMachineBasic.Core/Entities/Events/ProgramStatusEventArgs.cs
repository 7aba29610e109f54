using System;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    /// <summary>
    /// Tells the new state of the program after its check.
    /// </summary>
    public class ProgramStatusEventArgs : EventArgs
    {
        public ProgramStatusEventArgs(MessageLevel messageLevel)
        {
            this.MessageLevel = messageLevel;
        }

        public MessageLevel MessageLevel { get; private set; }
    }
}
