using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Clipboard;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// Edition of a rung: its ladder elements (placed in cells, joined by links) and its instruction
    /// list. A ladder rung's instruction list is written from its elements after each change; every
    /// change is recorded for undo; what the rules refuse is reported and not kept.
    /// </summary>
    public partial class RungController
    {
        /// <summary>
        /// The languages a rung is edited in: ladder, then instruction list.
        /// </summary>
        public static readonly LanguageType[] Languages = { LanguageType.Ladder, LanguageType.Il };

        private ObservableCollection<LadderElementViewModel> _ladderElements;
        private ObservableCollection<InstructionLineViewModel> _instructionLines;
        private readonly ObservableCollection<InstructionLineViewModel> _selectedInstructions = new ObservableCollection<InstructionLineViewModel>();
        private Tuple<List<LadderEntity>, string, LanguageType> _changeBefore;
        private bool _changedSinceBegin;

        /// <summary>
        /// Occurs when the lines of the instruction list have been made again.
        /// </summary>
        public event EventHandler InstructionsChanged;

        /// <summary>
        /// Gets the selected lines of the instruction list, in their order.
        /// </summary>
        public ObservableCollection<InstructionLineViewModel> SelectedInstructions
        {
            get { return this._selectedInstructions; }
        }

        /// <summary>
        /// Gets whether the rung is among its POU's selected rungs.
        /// </summary>
        public bool IsRungSelected
        {
            get { return this.PouController != null && this.PouController.SelectedRungs.Contains(this); }
        }

        /// <summary>
        /// Gets the elements of the rung's ladder.
        /// </summary>
        public ObservableCollection<LadderElementViewModel> LadderElements
        {
            get
            {
                if (this._ladderElements == null)
                {
                    this._ladderElements = new ObservableCollection<LadderElementViewModel>(
                        this.Entity.LadderEntities.Select(e => LadderElementFactory.Create(e, this)));
                }

                return this._ladderElements;
            }
        }

        /// <summary>
        /// Gets the lines of the rung's instruction list.
        /// </summary>
        public ObservableCollection<InstructionLineViewModel> InstructionLines
        {
            get
            {
                if (this._instructionLines == null)
                {
                    this._instructionLines = new ObservableCollection<InstructionLineViewModel>();
                    this.RefreshInstructionLines();
                }

                return this._instructionLines;
            }
        }

        /// <summary>
        /// Gets whether the rung is edited in ladder.
        /// </summary>
        public bool IsLadderSelected
        {
            get { return this.Entity.Language == LanguageType.Ladder; }
        }

        /// <summary>
        /// Gets the number of columns of the ladder, from the ladder editor's settings.
        /// </summary>
        public int ColumnCount
        {
            get { return SystemSettingsStore.Current.LadderEditor.ColumnCount; }
        }

        /// <summary>
        /// Gets the number of rows shown: the rows used and a free one below them.
        /// </summary>
        public int LadderRowsCount
        {
            get { return this.Entity.LadderEntities.Select(e => e.Row + e.Height).DefaultIfEmpty(0).Max() + 1; }
        }

        /// <summary>
        /// Gets the last refusal reported, or null.
        /// </summary>
        public string LastError { get; private set; }

        #region Ladder

        /// <summary>
        /// Places a new element in a cell. An output (coil, jump, call, operation block) goes to the
        /// last columns of its row; any other element must leave the last column free. The cells must
        /// be free but for links, which the element replaces. Returns null when refused.
        /// </summary>
        public LadderElementViewModel AddNewElement(ProgramElementTypes type, LadderCell cell)
        {
            int width, height;
            LadderElementFactory.GetSize(type, out width, out height);
            var column = LadderIlConverter.IsOutput(type) ? this.ColumnCount - width : cell.Column;
            string refusal = null;
            if (!LadderElementFactory.IsElement(type))
            {
                refusal = "This tool places no element.";
            }
            else if (cell.Row < 0 || column < 0 || column + width > this.ColumnCount)
            {
                refusal = "The element doesn't fit in the rung.";
            }
            else if (!LadderIlConverter.IsOutput(type) && column + width > this.ColumnCount - 1)
            {
                refusal = "The last column is kept for the coils.";
            }
            else if (this.CellsOf(cell.Row, column, width, height).Any(e => !IsLink(e)))
            {
                refusal = "The cell is already used.";
            }

            if (refusal != null)
            {
                this.Report(refusal);
                return null;
            }

            var entity = new LadderEntity { ElementType = type, Row = cell.Row, Column = column, Width = width, Height = height, Connections = Connections.Horizontal };
            this.EditLadder(() =>
            {
                foreach (var replaced in this.CellsOf(cell.Row, column, width, height).ToList())
                {
                    if (replaced.Row == cell.Row && replaced.Column == column + width - 1)
                    {
                        entity.Connections |= replaced.Connections & Connections.Vertical;
                    }

                    this.Entity.LadderEntities.Remove(replaced);
                }

                this.Entity.LadderEntities.Add(entity);
            });
            return this.LadderElements.First(e => e.Entity == entity);
        }

        /// <summary>
        /// Removes an element; the vertical links on its right edge stay.
        /// </summary>
        public void RemoveElement(LadderElementViewModel element)
        {
            this.EditLadder(() =>
            {
                var entity = element.Entity;
                this.Entity.LadderEntities.Remove(entity);
                if ((entity.Connections & Connections.Vertical) != 0)
                {
                    this.Entity.LadderEntities.Add(new LadderEntity
                    {
                        Row = entity.Row,
                        Column = entity.Column + entity.Width - 1,
                        ElementType = ProgramElementTypes.None,
                        Connections = entity.Connections & Connections.Vertical
                    });
                }
            });
        }

        /// <summary>
        /// Draws a link from a cell to its neighbour: a horizontal link fills the empty cells it
        /// crosses; a vertical link lies on the right edge of the cell and can't be drawn on the last
        /// column. Returns false when refused.
        /// </summary>
        public bool DrawConnection(int row, int column, DrawingDirection direction)
        {
            return this.ChangeConnection(row, column, direction, true);
        }

        /// <summary>
        /// Erases a link from a cell to its neighbour; link cells left unjoined go.
        /// </summary>
        public bool EraseConnection(int row, int column, DrawingDirection direction)
        {
            return this.ChangeConnection(row, column, direction, false);
        }

        /// <summary>
        /// Makes a change of the ladder: writes the instruction list again and records the change for undo.
        /// </summary>
        public void EditLadder(Action change)
        {
            var before = this.Snapshot();
            change();
            this.Entity.IlCode = string.Join("\n", LadderIlConverter.ToIl(this.Entity.LadderEntities));
            this.RecordChange(before);
        }

        /// <summary>
        /// Begins an edit made in several steps (a drop of elements): its changes are recorded for undo
        /// as one change, with the ladder and the instruction list, when it ends.
        /// </summary>
        public void BeginChange()
        {
            this._changeBefore = this.Snapshot();
            this._changedSinceBegin = false;
        }

        /// <summary>
        /// Ends the edit begun by <see cref="BeginChange"/>: records it as one change when it changed the rung.
        /// </summary>
        public void EndChange()
        {
            var before = this._changeBefore;
            this._changeBefore = null;
            if (before != null && this._changedSinceBegin)
            {
                this.RecordChange(before);
            }
        }

        private bool ChangeConnection(int row, int column, DrawingDirection direction, bool draw)
        {
            switch (direction)
            {
                case DrawingDirection.Left:
                    return this.ChangeConnection(row, column - 1, DrawingDirection.Right, draw);
                case DrawingDirection.Up:
                    return this.ChangeConnection(row - 1, column, DrawingDirection.Down, draw);
                case DrawingDirection.None:
                    return false;
            }

            var vertical = direction == DrawingDirection.Down;
            var nextRow = vertical ? row + 1 : row;
            var nextColumn = vertical ? column : column + 1;
            if (row < 0 || column < 0 || nextColumn >= this.ColumnCount || (vertical && column == this.ColumnCount - 1))
            {
                this.Report("A link can't be drawn there.");
                return false;
            }

            var first = vertical ? Connections.Down : Connections.Right;
            var second = vertical ? Connections.Up : Connections.Left;
            this.EditLadder(() =>
            {
                this.SetConnection(row, column, first, draw, vertical);
                this.SetConnection(nextRow, nextColumn, second, draw, vertical);
            });
            return true;
        }

        private void SetConnection(int row, int column, Connections side, bool draw, bool vertical)
        {
            var entity = this.Entity.LadderEntities.FirstOrDefault(e => e.Row == row && e.Column + e.Width - 1 == column && e.Row <= row)
                ?? this.Entity.LadderEntities.FirstOrDefault(e => e.Row == row && e.Column == column);
            if (entity == null)
            {
                if (!draw)
                {
                    return;
                }

                entity = new LadderEntity { Row = row, Column = column, ElementType = vertical ? ProgramElementTypes.None : ProgramElementTypes.HorizontalLink };
                this.Entity.LadderEntities.Add(entity);
            }
            else if (draw && !vertical && entity.ElementType == ProgramElementTypes.None)
            {
                entity.ElementType = ProgramElementTypes.HorizontalLink;
            }

            entity.Connections = draw ? entity.Connections | side : entity.Connections & ~side;
            if (draw && entity.ElementType == ProgramElementTypes.HorizontalLink && (entity.Connections & Connections.Left) != 0 && (entity.Connections & Connections.Vertical) != 0)
            {
                // The vertical link lies on the right edge: a line drawn to it crosses the cell (Left and Right).
                entity.Connections |= Connections.Right;
            }

            if ((entity.ElementType == ProgramElementTypes.HorizontalLink && (entity.Connections & Connections.Horizontal) == 0)
                || (entity.ElementType == ProgramElementTypes.None && entity.Connections == Connections.None))
            {
                this.Entity.LadderEntities.Remove(entity);
                if (entity.ElementType == ProgramElementTypes.HorizontalLink && (entity.Connections & Connections.Vertical) != 0)
                {
                    this.Entity.LadderEntities.Add(new LadderEntity { Row = row, Column = column, Connections = entity.Connections });
                }
            }
        }

        private IEnumerable<LadderEntity> CellsOf(int row, int column, int width, int height)
        {
            return this.Entity.LadderEntities.Where(e => e.Row < row + height && row < e.Row + e.Height && e.Column < column + width && column < e.Column + e.Width);
        }

        private static bool IsLink(LadderEntity entity)
        {
            return entity.ElementType == ProgramElementTypes.None || entity.ElementType == ProgramElementTypes.HorizontalLink || entity.ElementType == ProgramElementTypes.VerticalLink;
        }

        /// <summary>
        /// Copies ladder elements to the clipboard, placed from the top left cell of the group.
        /// </summary>
        public bool CopyLadderElements(IEnumerable<LadderElementViewModel> elements)
        {
            var entities = elements.Select(e => e.Entity).Where(e => e.ElementType != ProgramElementTypes.None).ToList();
            if (entities.Count == 0)
            {
                return false;
            }

            var top = entities.Min(e => e.Row);
            var left = entities.Min(e => e.Column);
            ClipboardHelper<object>.SetClipboardData(entities.Select(e => new LadderEntity(e, Guid.NewGuid()) { Row = e.Row - top, Column = e.Column - left }).ToList());
            return true;
        }

        /// <summary>
        /// Copies ladder elements to the clipboard and removes them.
        /// </summary>
        public bool CutLadderElements(IEnumerable<LadderElementViewModel> elements)
        {
            var list = elements.ToList();
            if (!this.CopyLadderElements(list))
            {
                return false;
            }

            this.EditLadder(() =>
            {
                foreach (var element in list)
                {
                    this.Entity.LadderEntities.Remove(element.Entity);
                }
            });
            return true;
        }

        /// <summary>
        /// Pastes the ladder elements of the clipboard from a cell; refused, reported, when one of them
        /// falls outside the rung or on a used cell (outputs keep to the last columns).
        /// </summary>
        public bool PasteLadderElements(LadderCell cell)
        {
            var copies = ClipboardHelper<object>.GetClipboardData() as List<LadderEntity>;
            if (copies == null)
            {
                return false;
            }

            var pasted = copies.Select(c => new LadderEntity(c, Guid.NewGuid())
            {
                Row = c.Row + cell.Row,
                Column = LadderIlConverter.IsOutput(c.ElementType) ? this.ColumnCount - c.Width : c.Column + cell.Column
            }).ToList();
            if (pasted.Any(e => e.Row < 0 || e.Column < 0 || e.Column + e.Width > (LadderIlConverter.IsOutput(e.ElementType) ? this.ColumnCount : this.ColumnCount - 1)
                || this.CellsOf(e.Row, e.Column, e.Width, e.Height).Any(o => !IsLink(o))))
            {
                this.Report("The elements don't fit there.");
                return false;
            }

            this.EditLadder(() =>
            {
                foreach (var element in pasted)
                {
                    foreach (var replaced in this.CellsOf(element.Row, element.Column, element.Width, element.Height).ToList())
                    {
                        this.Entity.LadderEntities.Remove(replaced);
                    }

                    this.Entity.LadderEntities.Add(element);
                }
            });
            return true;
        }

        #endregion

        #region Comment

        private bool _isCommentChanging;

        /// <summary>
        /// Gets or sets the comment of the rung; a change is recorded for undo.
        /// </summary>
        public string Comment
        {
            get { return this.Entity.Comment; }
            set
            {
                var before = this.Entity.Comment;
                if (before == value)
                {
                    return;
                }

                this.Entity.Comment = value;
                if (this.PouController != null && this.PouController.UndoRedo != null)
                {
                    this.PouController.UndoRedo.Record(() => this.Entity.Comment = value, () => this.Entity.Comment = before);
                }

                this.RaisePropertyChanged("Comment");
            }
        }

        /// <summary>
        /// Gets or sets whether the comment is being typed.
        /// </summary>
        public bool IsCommentChanging
        {
            get { return this._isCommentChanging; }
            set
            {
                this._isCommentChanging = value;
                this.RaisePropertyChanged("IsCommentChanging");
            }
        }

        #endregion

        #region Instruction list and languages

        /// <summary>
        /// Tells whether the rung can be switched to a language: to the instruction list when it writes
        /// every element of the ladder, to ladder when its instruction list has a ladder form.
        /// </summary>
        public bool CanConvertTo(LanguageType language)
        {
            if (language == this.Entity.Language)
            {
                return false;
            }

            return language == LanguageType.Il ? LadderIlConverter.Unwritten(this.Entity.LadderEntities).Count == 0 : LadderIlConverter.ToLadder(this.IlLines(), this.ColumnCount) != null;
        }

        /// <summary>
        /// Tells why the rung can't be switched to a language: the elements the instruction list would lose.
        /// </summary>
        internal string ConversionRefusal(LanguageType language)
        {
            var lost = language == LanguageType.Il && language != this.Entity.Language ? LadderIlConverter.Unwritten(this.Entity.LadderEntities) : new List<LadderEntity>();
            return lost.Count == 0 ? "The rung can't be converted."
                : "The rung can't be converted: these elements are not joined to the left rail and an output, the instruction list would lose them: " + string.Join("; ", lost.Select(LadderIlConverter.Describe)) + ".";
        }

        /// <summary>
        /// Switches the rung to a language; returns false, reported, when it can't.
        /// </summary>
        public bool Convert(LanguageType language)
        {
            if (!this.CanConvertTo(language))
            {
                this.Report(this.ConversionRefusal(language));
                return false;
            }

            var before = this.Snapshot();
            if (language == LanguageType.Ladder)
            {
                var elements = LadderIlConverter.ToLadder(this.IlLines(), this.ColumnCount);
                this.Entity.LadderEntities.Clear();
                foreach (var element in elements)
                {
                    this.Entity.LadderEntities.Add(element);
                }

                this.Entity.IlCode = string.Join("\n", LadderIlConverter.ToIl(this.Entity.LadderEntities));
            }

            this.Entity.Language = language;
            this.RecordChange(before);
            return true;
        }

        /// <summary>
        /// Replaces a line of the instruction list; a line that can't be read is reported and not kept.
        /// </summary>
        public bool SetInstructionLine(int index, string text)
        {
            return this.EditIl(lines => lines[index] = text, text);
        }

        /// <summary>
        /// Inserts a line in the instruction list (at the end for -1); a line that can't be read is
        /// reported and not kept.
        /// </summary>
        public bool InsertNewLine(int index, string text)
        {
            return this.EditIl(lines => lines.Insert(index < 0 ? lines.Count : index, text), text);
        }

        /// <summary>
        /// Deletes lines of the instruction list.
        /// </summary>
        public bool DeleteInstructionLines(IEnumerable<int> indexes)
        {
            var set = new HashSet<int>(indexes);
            return this.EditIl(lines =>
            {
                var kept = lines.Where((l, i) => !set.Contains(i)).ToList();
                lines.Clear();
                lines.AddRange(kept);
            }, null);
        }

        /// <summary>
        /// Selects or unselects a line of the instruction list by its number.
        /// </summary>
        public void SelectIlLine(int serialNumber, bool select)
        {
            var line = this.InstructionLines.FirstOrDefault(l => l.SerialNumber == serialNumber);
            if (line == null)
            {
                return;
            }

            line.IsSelected = select;
            this._selectedInstructions.Remove(line);
            if (select)
            {
                var index = this._selectedInstructions.TakeWhile(l => l.SerialNumber < serialNumber).Count();
                this._selectedInstructions.Insert(index, line);
            }
        }

        /// <summary>
        /// Unselects every line of the instruction list.
        /// </summary>
        public void UnSelectAllInstructionsLines()
        {
            foreach (var line in this._selectedInstructions)
            {
                line.IsSelected = false;
            }

            this._selectedInstructions.Clear();
        }

        /// <summary>
        /// Copies the selected lines of the instruction list to the clipboard.
        /// </summary>
        public bool CopyInstructions()
        {
            if (this._selectedInstructions.Count == 0)
            {
                return false;
            }

            ClipboardHelper<object>.SetClipboardData(this._selectedInstructions.Select(l => l.Text).ToArray());
            return true;
        }

        /// <summary>
        /// Copies the selected lines of the instruction list to the clipboard and deletes them.
        /// </summary>
        public bool CutInstructions()
        {
            var indexes = this._selectedInstructions.Select(l => l.Index).ToList();
            return this.CopyInstructions() && this.DeleteInstructionLines(indexes);
        }

        /// <summary>
        /// Pastes the lines of the clipboard above or below the line marked for it, else below the
        /// last selected line, else at the end.
        /// </summary>
        public bool PasteInstructions()
        {
            var lines = ClipboardHelper<object>.GetClipboardData() as string[];
            if (lines == null)
            {
                return false;
            }

            var above = this.InstructionLines.FirstOrDefault(l => l.InsertAbove);
            var below = this.InstructionLines.FirstOrDefault(l => l.InsertBelow) ?? this._selectedInstructions.LastOrDefault();
            var index = above != null ? above.Index : below != null ? below.Index + 1 : -1;
            return this.EditIl(list => list.InsertRange(index < 0 ? list.Count : index, lines), null);
        }

        private bool EditIl(Action<List<string>> change, string newLine)
        {
            if (this.IsLadderSelected)
            {
                this.Report("The rung is edited in ladder.");
                return false;
            }

            if (newLine != null)
            {
                var line = IlLine.Parse(newLine);
                if (line.Error != null)
                {
                    this.Report(line.Error);
                    this.RefreshInstructionLines();
                    return false;
                }
            }

            var before = this.Snapshot();
            var lines = this.IlLines();
            change(lines);
            this.Entity.IlCode = string.Join("\n", lines);
            this.RecordChange(before);
            return true;
        }

        private List<string> IlLines()
        {
            return this.Entity.IlCode.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Trim().Length > 0).ToList();
        }

        private void RefreshInstructionLines()
        {
            if (this._instructionLines == null)
            {
                return;
            }

            this._selectedInstructions.Clear();
            this._instructionLines.Clear();
            var index = 0;
            foreach (var line in this.IlLines())
            {
                this._instructionLines.Add(new InstructionLineViewModel(index++, line) { ParentRung = this });
            }

            var handler = this.InstructionsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Undo and reports

        /// <summary>
        /// Reports a refusal to the view.
        /// </summary>
        public void Report(string message)
        {
            this.LastError = message;
            var pouView = this.PouController == null ? null : this.PouController.AttachedView;
            var view = this.AttachedView ?? pouView;
            if (view != null)
            {
                view.ShowReportMessages(new[] { new ReportMessage { Level = DeviceMessageLevel.Error, Message = message } }, "Program");
            }
        }

        private Tuple<List<LadderEntity>, string, LanguageType> Snapshot()
        {
            return Tuple.Create(this.Entity.LadderEntities.Select(e => new LadderEntity(e, e.Id)).ToList(), this.Entity.IlCode, this.Entity.Language);
        }

        /// <summary>
        /// Gives the rung the elements (with their ids), instruction list and language it had, as one change for undo.
        /// </summary>
        public void Restore(IEnumerable<LadderEntity> ladder, string ilCode, LanguageType language)
        {
            var before = this.Snapshot();
            this.Restore(Tuple.Create(ladder.ToList(), ilCode, language));
            this.RecordChange(before);
        }

        private void Restore(Tuple<List<LadderEntity>, string, LanguageType> state)
        {
            this.Entity.LadderEntities.Clear();
            foreach (var element in state.Item1)
            {
                this.Entity.LadderEntities.Add(new LadderEntity(element, element.Id));
            }

            this.Entity.IlCode = state.Item2;
            this.Entity.Language = state.Item3;
            this.Refresh();
        }

        private void RecordChange(Tuple<List<LadderEntity>, string, LanguageType> before)
        {
            this.LastError = null;
            var after = this.Snapshot();
            this.Refresh();
            this._changedSinceBegin = true;
            var controller = this.PouController;
            if (this._changeBefore == null && controller != null && controller.UndoRedo != null)
            {
                controller.UndoRedo.Record(() => this.Restore(after), () => this.Restore(before));
            }
        }

        private void Refresh()
        {
            if (this._ladderElements != null)
            {
                foreach (var gone in this._ladderElements.Where(vm => !this.Entity.LadderEntities.Contains(vm.Entity)).ToList())
                {
                    this._ladderElements.Remove(gone);
                }

                foreach (var element in this.Entity.LadderEntities.Where(e => this._ladderElements.All(vm => vm.Entity != e)).ToList())
                {
                    this._ladderElements.Add(LadderElementFactory.Create(element, this));
                }
            }

            this.RefreshInstructionLines();
            this.RaisePropertyChanged("IsLadderSelected");
            this.RaisePropertyChanged("LadderRowsCount");
        }

        #endregion
    }
}
