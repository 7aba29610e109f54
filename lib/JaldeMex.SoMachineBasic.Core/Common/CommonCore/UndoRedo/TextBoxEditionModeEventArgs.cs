using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    /// <summary>
    /// Tells that a text box enters (EditionMode) or leaves edition, and why.
    /// </summary>
    public class TextBoxEditionModeEventArgs : EventArgs
    {
        public TextBoxEditionModeEventArgs(bool isEditing, SuspendReason reason)
        {
            this.EditionMode = isEditing;
            this.SuspendReason = reason;
        }

        public bool EditionMode { get; private set; }

        public SuspendReason SuspendReason { get; private set; }
    }
}
