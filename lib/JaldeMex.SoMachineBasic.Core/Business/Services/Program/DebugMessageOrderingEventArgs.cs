using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    /// <summary>
    /// Tells that a caller (the locker) stops or allows again the grouping and sorting of the messages.
    /// </summary>
    public class DebugMessageOrderingEventArgs : EventArgs
    {
        public DebugMessageOrderingEventArgs(object locker, bool isActivated)
        {
            this.Locker = locker;
            this.IsActivated = isActivated;
        }

        /// <summary>Gets the caller.</summary>
        public object Locker { get; private set; }

        /// <summary>Gets a value indicating whether the ordering is allowed again.</summary>
        public bool IsActivated { get; private set; }
    }
}
