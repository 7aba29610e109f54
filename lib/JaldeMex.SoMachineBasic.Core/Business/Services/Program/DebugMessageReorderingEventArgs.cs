using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    /// <summary>
    /// Tells that the messages must be sorted again.
    /// </summary>
    public class DebugMessageReorderingEventArgs : EventArgs
    {
    }
}
