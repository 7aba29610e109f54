/*
 * Keeps two stacks of edits, each a pair of redo and undo actions. Recording pushes onto the undo
 * stack and empties the redo stack. Undo runs the top edit's undo action and moves the edit to the
 * redo stack; redo runs its redo action and moves it back. Both wait while a text box is in
 * edition.
 */
using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    /// <summary>
    /// The undo/redo stacks of the project's edits.
    /// </summary>
    public class UndoRedoService : IUndoRedoService, ITransactionManager
    {
        private readonly Stack<Tuple<Action, Action>> _undoStack = new Stack<Tuple<Action, Action>>();
        private readonly Stack<Tuple<Action, Action>> _redoStack = new Stack<Tuple<Action, Action>>();
        /// <summary>
        /// True only while a stored action runs, so a Do or Record called from inside it neither
        /// pushes a duplicate nor empties the redo stack.
        /// </summary>
        private bool _replaying;

        public bool CanUndo
        {
            get { return this._undoStack.Count > 0 && this.SuspendReason == SuspendReason.None; }
        }

        public bool CanRedo
        {
            get { return this._redoStack.Count > 0 && this.SuspendReason == SuspendReason.None; }
        }

        public SuspendReason SuspendReason { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the edits are recorded (an edit only previewed is not).
        /// </summary>
        public bool IsEnable { get; set; } = true;

        public void Do(Action redo, Action undo)
        {
            redo();
            this.Record(redo, undo);
        }

        public void Record(Action redo, Action undo)
        {
            if (this._replaying || !this.IsEnable)
            {
                return;
            }

            this._undoStack.Push(Tuple.Create(redo, undo));
            // After undoing two edits and recording a new one, neither of the two can be redone.
            this._redoStack.Clear();
            var project = SoMachineBasicContext.Instance.CurrentProject;
            if (project != null)
            {
                project.IsDirty = true;
            }
        }

        public void Undo()
        {
            if (this.CanUndo)
            {
                var edit = this._undoStack.Pop();
                this.Replay(edit.Item2);
                this._redoStack.Push(edit);
            }
        }

        public void Redo()
        {
            if (this.CanRedo)
            {
                var edit = this._redoStack.Pop();
                this.Replay(edit.Item1);
                this._undoStack.Push(edit);
            }
        }

        public void Register(ITextBoxEditionMode source)
        {
            // The latest event wins: one source leaving edition sets None even if another source
            // had set a reason.
            source.TextBoxEditionChanging += (s, e) => this.SuspendReason = e.EditionMode ? e.SuspendReason : SuspendReason.None;
        }

        public void Clear()
        {
            // The suspend reason and the project's dirty flag are left as they are.
            this._undoStack.Clear();
            this._redoStack.Clear();
        }

        private void Replay(Action action)
        {
            this._replaying = true;
            try
            {
                action();
            }
            finally
            {
                // Resets even when the action throws, so later edits are still recorded.
                this._replaying = false;
            }
        }
    }
}
