using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Events
{
    /// <summary>
    /// Carries the new status of the display: the worst level of its messages.
    /// </summary>
    public class DisplayStatusEventArgs : EventArgs
    {
        public DisplayStatusEventArgs(DeviceMessageLevel messageLevel)
        {
            this.MessageLevel = messageLevel;
        }

        public DeviceMessageLevel MessageLevel { get; private set; }
    }
}
