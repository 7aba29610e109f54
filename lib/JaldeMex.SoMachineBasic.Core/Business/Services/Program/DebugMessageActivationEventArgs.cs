using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    /// <summary>
    /// Tells which program messages are shown now.
    /// </summary>
    public class DebugMessageActivationEventArgs : EventArgs
    {
        public DebugMessageActivationEventArgs(DebugMessageType debugMessageType)
        {
            this.DebugMessageType = debugMessageType;
        }

        /// <summary>Gets the messages shown.</summary>
        public DebugMessageType DebugMessageType { get; private set; }
    }
}
