using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    /// <summary>
    /// Tells that a text box enters (IsEditing) or leaves edition, and why.
    /// </summary>
    public class TextBoxEditionModeEventArgs : EventArgs
    {
        public TextBoxEditionModeEventArgs(bool isEditing, SuspendReason reason)
        {
            this.IsEditing = isEditing;
            this.Reason = reason;
        }

        public bool IsEditing { get; private set; }

        public SuspendReason Reason { get; private set; }
    }
}
