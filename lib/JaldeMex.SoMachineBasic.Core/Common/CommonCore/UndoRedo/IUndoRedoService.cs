using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    /// <summary>
    /// Records the edits of the project so that they can be undone and redone.
    /// </summary>
    public interface IUndoRedoService
    {
        bool CanUndo { get; }

        bool CanRedo { get; }

        /// <summary>
        /// Gets the reason undo and redo wait for, None when they don't.
        /// </summary>
        SuspendReason SuspendReason { get; }

        /// <summary>
        /// Runs an edit and records it with the action that reverts it.
        /// </summary>
        void Do(Action redo, Action undo);

        /// <summary>
        /// Records an edit already made.
        /// </summary>
        void Record(Action redo, Action undo);

        void Undo();

        void Redo();

        /// <summary>
        /// Makes undo and redo wait while a text box of the source is edited.
        /// </summary>
        void Register(ITextBoxEditionMode source);

        /// <summary>
        /// Forgets every recorded edit (new project).
        /// </summary>
        void Clear();
    }
}
