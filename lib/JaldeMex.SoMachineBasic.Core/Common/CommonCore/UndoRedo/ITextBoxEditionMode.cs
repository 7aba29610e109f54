using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    /// <summary>
    /// A source of text edition: while one of its text boxes is edited, undo and redo wait.
    /// </summary>
    public interface ITextBoxEditionMode
    {
        event EventHandler<TextBoxEditionModeEventArgs> TextBoxEditionChanging;
    }
}
