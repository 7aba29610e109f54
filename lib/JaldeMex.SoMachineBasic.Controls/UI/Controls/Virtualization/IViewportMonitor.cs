using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// Follows the part of a virtualized list that is on screen: its start and end offsets, and the
    /// changes of that part while it moves and once it settles.
    /// </summary>
    public interface IViewportMonitor
    {
        event EventHandler ViewportChangedFinal;

        event EventHandler ViewportChangedIntermediate;

        double Start { get; }

        double End { get; }

        /// <summary>
        /// Scrolls so that the part shown starts at an offset.
        /// </summary>
        void SetStartOffset(double offset);
    }
}
