using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// Thrown when the children of a virtualizing grid no longer match its items.
    /// </summary>
    public class VirtualizationSynchronizationException : Exception
    {
    }
}
