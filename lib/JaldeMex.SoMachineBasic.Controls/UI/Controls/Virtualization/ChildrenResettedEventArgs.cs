using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// The children of a virtualizing grid all freed, and whether it can make new ones.
    /// </summary>
    public class ChildrenResettedEventArgs : EventArgs
    {
        public ChildrenResettedEventArgs(bool canSpawnChildren)
        {
            this.CanSpawnChildren = canSpawnChildren;
        }

        public bool CanSpawnChildren { get; private set; }
    }
}
