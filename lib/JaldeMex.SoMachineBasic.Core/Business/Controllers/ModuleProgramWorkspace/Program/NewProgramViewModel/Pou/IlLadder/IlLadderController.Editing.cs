using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Clipboard;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder
{
    /// <summary>
    /// Edition of an IL/ladder POU: its rungs (added, inserted, deleted, copied, pasted, renamed,
    /// converted, each change recorded for undo), the selection of ladder cells (one, several with
    /// Ctrl, a rectangle with Shift) and of IL lines, the floating element and the branch mode.
    /// </summary>
    public partial class IlLadderController
    {
        private bool _isBranchMode;
        private bool _showShortcutKeys;
        private LadderElementViewModel _selectionAnchor;

        /// <summary>
        /// Gets or sets the handler that asks the ladder toolbars to open one of their menus.
        /// </summary>
        public EventHandler<ProgramLadderToolbarEventArgs> OpenLadderMenuRequested { get; set; }

        /// <summary>
        /// Gets or sets whether the elements added open a branch up to the row above; leaving the
        /// mode takes out the branch opened.
        /// </summary>
        public bool IsBranchMode
        {
            get { return this._isBranchMode; }
            set
            {
                this._isBranchMode = value;
                if (!value && this.SelectedRung != null)
                {
                    this.SelectedRung.RemoveBranch();
                }

                this.RaisePropertyChanged("IsBranchMode");
            }
        }

        /// <summary>
        /// Gets or sets whether the toolbars show their shortcut keys.
        /// </summary>
        public bool ShowShortcutKeys
        {
            get { return this._showShortcutKeys; }
            set
            {
                this._showShortcutKeys = value;
                this.RaisePropertyChanged("ShowShortcutKeys");
            }
        }

        /// <summary>
        /// Gets whether a selection adds to the selected cells (Ctrl held).
        /// </summary>
        public bool IsLadderMultiSelection { get; private set; }

        /// <summary>
        /// Gets whether a selection extends the selected cells to a rectangle (Shift held).
        /// </summary>
        public bool IsLadderExtendedSelection { get; private set; }

        /// <summary>
        /// Gets whether the POU may be edited: its project is not protected and no controller is connected.
        /// </summary>
        public bool CanEdit
        {
            get
            {
                var context = SoMachineBasicContext.Instance;
                return context.CurrentProject != null && !context.CurrentProject.IsPasswordLocked && !context.ApplicationContext.IsConnected;
            }
        }

        private RungController LadderRung
        {
            get { return this.SelectedRung != null && this.SelectedRung.IsLadderSelected && this.SelectedRung.CanEditRung ? this.SelectedRung : null; }
        }

        private RungController IlRung
        {
            get { return this.SelectedRung != null && !this.SelectedRung.IsLadderSelected ? this.SelectedRung : null; }
        }

        #region Rungs

        public bool AddNewRungCommandCanExecute()
        {
            return this.CanEdit;
        }

        /// <summary>
        /// Adds a new rung at the end of the POU and selects it.
        /// </summary>
        public void AddNewRungCommandExecute()
        {
            this.InsertRung(this.Pou.RungEntities.Count);
        }

        public bool InsertRungCommandCanExecute()
        {
            return this.CanEdit && this.SelectedRung != null;
        }

        /// <summary>
        /// Inserts a new rung above the selected rung and selects it.
        /// </summary>
        public void InsertRungCommandExecute()
        {
            this.InsertRung(this.Pou.RungEntities.IndexOf(this.SelectedRung.Entity));
        }

        public bool DeleteRungCommandCanExecute(RungController rung)
        {
            return this.CanEdit && rung != null && this.Rungs.Contains(rung);
        }

        /// <summary>
        /// Deletes a rung; the rung that takes its place (or the last one) is selected when asked.
        /// </summary>
        public void DeleteRungCommandExecute(RungController rung, bool selectNeighbour)
        {
            var index = this.Pou.RungEntities.IndexOf(rung.Entity);
            this.DeleteRungs(new[] { rung });
            if (selectNeighbour && this.Rungs.Count > 0)
            {
                this.SelectedRung = this.Rungs[Math.Min(index, this.Rungs.Count - 1)];
            }
        }

        /// <summary>
        /// Tells whether the selected rungs can be deleted: none has a line being typed.
        /// </summary>
        public bool DeleteSelectedRungCommandCanExecute()
        {
            return this.CanEdit && this.SelectedRungs.Count > 0 && !this.SelectedRungs.Any(r => r.InstructionLines.Any(l => l.IsEditing || l.IsEditingComment));
        }

        /// <summary>
        /// Deletes the selected rungs; the rung that takes the place of the first one is selected.
        /// </summary>
        public void DeleteSelectedRungCommandExecute()
        {
            var rungs = this.SelectedRungs.ToList();
            var index = rungs.Min(r => this.Pou.RungEntities.IndexOf(r.Entity));
            this.DeleteRungs(rungs);
            this.SelectedRung = this.Rungs.Count == 0 ? null : this.Rungs[Math.Min(index, this.Rungs.Count - 1)];
        }

        public bool CopySelectedRungsCommandCanExecute()
        {
            var project = SoMachineBasicContext.Instance.CurrentProject;
            return project != null && !project.IsPasswordLocked && this.SelectedRungs.Count > 0;
        }

        /// <summary>
        /// Puts copies of the selected rungs in the clipboard, in their order: one rung, or a list.
        /// </summary>
        public void CopySelectedRungsCommandExecute()
        {
            var rungs = this.SelectedRungs.Select(r => r.Entity).OrderBy(this.Pou.RungEntities.IndexOf).Select(r => r.Clone()).ToList();
            ClipboardHelper<object>.SetClipboardData(rungs.Count == 1 ? (object)rungs[0] : rungs);
        }

        public bool PasteRungsCommandCanExecute()
        {
            var type = ClipboardHelper<object>.GetClipboardType();
            return this.CanEdit && (type == typeof(RungEntity) || type == typeof(List<RungEntity>));
        }

        /// <summary>
        /// Pastes copies of the rungs of the clipboard at an index (at the end for -1) and selects the last one.
        /// </summary>
        public void PasteRungsCommandExecute(int index)
        {
            var data = ClipboardHelper<object>.GetClipboardData();
            var rungs = data is RungEntity ? new List<RungEntity> { (RungEntity)data } : (data as List<RungEntity> ?? new List<RungEntity>());
            var list = this.Pou.RungEntities;
            var at = index < 0 ? list.Count : index;
            RungEntity last = null;
            foreach (var rung in rungs.Select(r => r.Clone()))
            {
                var position = at++;
                last = rung;
                this.Do(() => list.Insert(position, rung), () => list.Remove(rung));
            }

            if (last != null)
            {
                this.SelectedRung = this.GetRungController(last.Id);
            }
        }

        public bool RenameSelectedRungCommandCanExecute()
        {
            return this.CanEdit && this.SelectedRung != null;
        }

        /// <summary>
        /// Starts typing the name of the selected rung.
        /// </summary>
        public void RenameSelectedRungCommandExecute()
        {
            this.SelectedRung.IsRenamed = true;
        }

        /// <summary>
        /// Tells whether rungs of the POU can be switched to a language.
        /// </summary>
        public bool ConvertSelectedPouCanExecute(LanguageType language)
        {
            return this.CanEdit && this.Rungs.Any(r => r.CanConvertTo(language));
        }

        /// <summary>
        /// Switches the rungs of the POU to a language. Rungs that have no form in the language stay
        /// as they are when kept; else the POU is converted only when all its rungs can be (reported).
        /// </summary>
        public void ConvertSelectedPouExecute(LanguageType language, bool keepUnconvertible)
        {
            var rungs = this.Rungs.Where(r => r.Entity.Language != language).ToList();
            var blocked = rungs.FirstOrDefault(r => !r.CanConvertTo(language));
            if (blocked != null && !keepUnconvertible)
            {
                blocked.Report(blocked.ConversionRefusal(language));
                return;
            }

            foreach (var rung in rungs.Where(r => r.CanConvertTo(language)))
            {
                rung.Convert(language);
            }
        }

        private void InsertRung(int index)
        {
            var rung = new RungEntity();
            var list = this.Pou.RungEntities;
            this.Do(() => list.Insert(index, rung), () => list.Remove(rung));
            this.SelectedRung = this.GetRungController(rung.Id);
        }

        private void DeleteRungs(IEnumerable<RungController> rungs)
        {
            var list = this.Pou.RungEntities;
            foreach (var rung in rungs.Select(r => r.Entity).OrderByDescending(list.IndexOf).ToList())
            {
                var index = list.IndexOf(rung);
                this.Do(() => list.Remove(rung), () => list.Insert(index, rung));
            }
        }

        private void Do(Action redo, Action undo)
        {
            if (this.UndoRedo != null)
            {
                this.UndoRedo.Do(redo, undo);
            }
            else
            {
                redo();
            }
        }

        #endregion

        #region Ladder selection

        public void ActivateLadderMultiSelection()
        {
            this.IsLadderMultiSelection = true;
        }

        public void DesactivateLadderMultiSelection()
        {
            this.IsLadderMultiSelection = false;
        }

        /// <summary>
        /// Starts extending the selection from the last selected cell.
        /// </summary>
        public void ActivateLadderExtendedSelection()
        {
            if (!this.IsLadderExtendedSelection)
            {
                this._selectionAnchor = this.SelectedRung == null ? null : this.SelectedRung.SelectedElements.LastOrDefault();
            }

            this.IsLadderExtendedSelection = true;
        }

        public void DesactivateLadderExtendedSelection()
        {
            this.IsLadderExtendedSelection = false;
        }

        /// <summary>
        /// Tells whether an element added now opens a branch: branch mode in an editable ladder rung.
        /// </summary>
        public bool IsBranchingEnabled()
        {
            return this.IsBranchMode && this.LadderRung != null;
        }

        /// <summary>
        /// Selects an element or cell (its rung becomes the selected rung): alone, added to the
        /// selection (Ctrl, unless cleared) or as the corner of a rectangle from the anchor (Shift).
        /// </summary>
        public void UpdateLadderSelection(LadderElementViewModel element, bool clearSelection)
        {
            if (element == null)
            {
                return;
            }

            var rung = element.ParentRung;
            if (this.SelectedRung != rung)
            {
                this.SelectRung(rung, true, true);
            }

            var anchor = this._selectionAnchor;
            if (this.IsLadderExtendedSelection && anchor != null && anchor.ParentRung == rung && rung.LadderElements.Contains(anchor))
            {
                this.UnselectAllLadderItems();
                int top = Math.Min(anchor.Row, element.Row), bottom = Math.Max(anchor.Row, element.Row);
                int left = Math.Min(anchor.Column, element.Column), right = Math.Max(anchor.Column, element.Column);
                foreach (var item in rung.LadderElements.Where(e => e != element && rung.Entity.LadderEntities.Contains(e.Entity)
                    && e.Row <= bottom && top < e.Row + e.Height && e.Column <= right && left < e.Column + e.Width).ToList())
                {
                    Select(rung, item, true);
                }

                Select(rung, element, true);
            }
            else if (this.IsLadderMultiSelection && !clearSelection)
            {
                Select(rung, element, !rung.SelectedLadderItems.Contains(element));
            }
            else
            {
                this.UnselectAllLadderItems();
                Select(rung, element, true);
                this._selectionAnchor = element;
            }

            rung.RemoveEmptyCells(element);
        }

        /// <summary>
        /// Runs an arrow key in the ladder of the selected rung: moves the floating element by a cell,
        /// else selects the cell next to the last selected one (extending the selection with Shift).
        /// </summary>
        public void UpdateLadderSelection(DrawingDirection direction)
        {
            var rung = this.LadderRung;
            if (rung == null)
            {
                return;
            }

            var floating = rung.LadderElements.FirstOrDefault(e => e.IsFloating);
            if (floating != null)
            {
                if (rung.MoveFloatingElement(floating, direction) && this.IsBranchingEnabled())
                {
                    rung.UpdateBranch(floating);
                }

                return;
            }

            var current = rung.SelectedElements.LastOrDefault();
            int row = 0, column = 0;
            if (current != null)
            {
                row = direction == DrawingDirection.Up ? current.Row - 1 : direction == DrawingDirection.Down ? current.Row + current.Height : current.Row;
                column = direction == DrawingDirection.Left ? current.Column - 1 : direction == DrawingDirection.Right ? current.Column + current.Width : current.Column;
            }

            if (row < 0 || column < 0 || column >= this.ColumnCount || row >= rung.LadderRowsCount)
            {
                return;
            }

            this.UpdateLadderSelection(rung.GetCell(row, column), true);
        }

        /// <summary>
        /// Drops the floating elements of the selected rung (true), or makes its selected elements
        /// float to be moved (false). Once dropped, the pointer is the tool again, unless the ladder
        /// editor's settings keep the tool selected.
        /// </summary>
        public void SwitchFloatingState(bool drop)
        {
            var rung = this.LadderRung;
            if (rung == null)
            {
                return;
            }

            if (drop)
            {
                var dropping = rung.LadderElements.Any(e => e.IsFloating);
                rung.DropFloatingElements();
                if (dropping && !SystemSettingsStore.Current.LadderEditor.KeepSelectedTool)
                {
                    this.SelectedTool = ProgramElementTypes.None;
                }
            }
            else
            {
                rung.LiftSelectedElements();
            }
        }

        /// <summary>
        /// Selects every element of the selected rung's ladder.
        /// </summary>
        public void SelectAllSelectedRungItems()
        {
            var rung = this.SelectedRung;
            if (rung == null)
            {
                return;
            }

            this.UnselectAllLadderItems();
            foreach (var element in rung.LadderElements.Where(e => rung.Entity.LadderEntities.Contains(e.Entity)).ToList())
            {
                Select(rung, element, true);
            }

            rung.RemoveEmptyCells(null);
        }

        /// <summary>
        /// Selects the rung after a rung, when there is one.
        /// </summary>
        public void SelectNextRung(int rungIndex)
        {
            this.SelectRungAt(rungIndex + 1);
        }

        /// <summary>
        /// Selects the rung before a rung, when there is one.
        /// </summary>
        public void SelectPreviousRung(int rungIndex)
        {
            this.SelectRungAt(rungIndex - 1);
        }

        private void SelectRungAt(int index)
        {
            if (index < 0 || index >= this.Rungs.Count)
            {
                return;
            }

            var previous = this.SelectedRung;
            this.UnselectAllLadderItems();
            if (previous != null)
            {
                previous.RemoveEmptyCells(null);
                previous.UnSelectAllInstructionsLines();
            }

            this.SelectedRung = this.Rungs[index];
        }

        private static void Select(RungController rung, LadderElementViewModel element, bool select)
        {
            element.IsSelected = select;
            rung.SelectedLadderItems.Remove(element);
            if (select)
            {
                rung.SelectedLadderItems.Add(element);
            }
        }

        #endregion

        #region Ladder edits

        /// <summary>
        /// Tells whether selected elements of the selected ladder rung can be deleted (not the empty cells).
        /// </summary>
        public bool CanDeleteSelectedLadderItems()
        {
            return this.CanEdit && this.LadderRung != null && this.LadderRung.SelectedElements.Any(e => !e.IsEmpty && !e.IsFloating);
        }

        public bool DeleteSelectedLadderItemsCanExecute()
        {
            return this.CanDeleteSelectedLadderItems();
        }

        /// <summary>
        /// Deletes the selected elements of the selected rung (the vertical links on their right edge
        /// stay); the first one's cell stays selected.
        /// </summary>
        public void DeleteSelectedLadderItemsExecute()
        {
            var rung = this.LadderRung;
            var elements = rung.SelectedElements.Where(e => !e.IsEmpty && !e.IsFloating && rung.Entity.LadderEntities.Contains(e.Entity)).ToList();
            var first = elements.FirstOrDefault();
            this.UnselectAllLadderItems();
            rung.EditLadder(() =>
            {
                foreach (var entity in elements.Select(e => e.Entity))
                {
                    rung.Entity.LadderEntities.Remove(entity);
                    if ((entity.Connections & Connections.Vertical) != 0)
                    {
                        rung.Entity.LadderEntities.Add(new LadderEntity { Row = entity.Row, Column = entity.Column + entity.Width - 1, Connections = entity.Connections & Connections.Vertical });
                    }
                }
            });
            if (first != null)
            {
                this.UpdateLadderSelection(rung.GetCell(first.Row, first.Column), true);
            }
        }

        private LadderElementViewModel SelectedCell
        {
            get { return this.LadderRung == null ? null : this.LadderRung.SelectedElements.LastOrDefault(); }
        }

        public bool InsertLadderLineCommandCanExecute()
        {
            return this.CanEdit && this.SelectedCell != null;
        }

        /// <summary>
        /// Inserts an empty row at the selected cell's row.
        /// </summary>
        public void InsertLadderLineCommandExecute()
        {
            this.LadderRung.InsertLadderLine(this.SelectedCell.Row);
        }

        public bool DeleteLadderLineCommandCanExecute()
        {
            return this.CanEdit && this.SelectedCell != null && this.LadderRung.CanDeleteLadderLine(this.SelectedCell.Row);
        }

        /// <summary>
        /// Deletes the selected cell's row.
        /// </summary>
        public void DeleteLadderLineCommandExecute()
        {
            var rung = this.LadderRung;
            var row = this.SelectedCell.Row;
            this.UnselectAllLadderItems();
            rung.DeleteLadderLine(row);
            rung.RemoveEmptyCells(null);
        }

        public bool InsertLadderColumnCommandCanExecute()
        {
            return this.CanEdit && this.SelectedCell != null && this.LadderRung.CanInsertLadderColumn(this.SelectedCell.Column);
        }

        /// <summary>
        /// Inserts an empty column at the selected cell's column.
        /// </summary>
        public void InsertLadderColumnCommandExecute()
        {
            this.LadderRung.InsertLadderColumn(this.SelectedCell.Column);
        }

        public bool DeleteLadderColumnCommandCanExecute()
        {
            return this.CanEdit && this.SelectedCell != null && this.LadderRung.CanDeleteLadderColumn(this.SelectedCell.Column);
        }

        /// <summary>
        /// Deletes the selected cell's column.
        /// </summary>
        public void DeleteLadderColumnCommandExecute()
        {
            var rung = this.LadderRung;
            var column = this.SelectedCell.Column;
            this.UnselectAllLadderItems();
            rung.DeleteLadderColumn(column);
            rung.RemoveEmptyCells(null);
        }

        #endregion

        #region Instruction list

        /// <summary>
        /// Tells whether the selected lines can be deleted: none is being typed.
        /// </summary>
        public bool CanDeleteInstructions()
        {
            var rung = this.IlRung;
            return this.CanEdit && rung != null && rung.SelectedInstructions.Count > 0 && !rung.InstructionLines.Any(l => l.IsEditing || l.IsEditingComment);
        }

        public void DeleteInstructions()
        {
            var rung = this.IlRung;
            rung.DeleteInstructionLines(rung.SelectedInstructions.Select(l => l.Index).ToList());
        }

        public bool CanInsertNewLine(int serialNumber)
        {
            return this.CanEdit && this.IlRung != null && this.IlRung.InstructionLines.Any(l => l.SerialNumber == serialNumber);
        }

        /// <summary>
        /// Runs Enter in a line being typed, at a position in its text typed: the text is kept (else
        /// reported and the old line kept), then split there; at its end (or start) an empty line is
        /// opened below (or above) for typing.
        /// </summary>
        public void InsertNewLine(Tuple<InstructionLineViewModel, int> lineAndPosition, string text)
        {
            var rung = this.IlRung;
            var line = lineAndPosition.Item1;
            line.IsEditing = false;
            if (rung.InstructionLines.Contains(line))
            {
                line.SourceIL = text;
            }

            if (rung.LastError != null || text.Trim().Length == 0)
            {
                return;
            }

            line = rung.InstructionLines[line.Index];
            var position = Math.Max(0, Math.Min(lineAndPosition.Item2, text.Length));
            if (text.Substring(position).Trim().Length > 0 && text.Substring(0, position).Trim().Length > 0)
            {
                rung.SplitInstructionLine(line.Index, position);
                return;
            }

            var above = position == 0;
            var at = rung.InstructionLines.IndexOf(line) + (above ? 0 : 1);
            var empty = new InstructionLineViewModel(line.Index + (above ? 0 : 1), string.Empty) { ParentRung = rung };
            line.IsEditing = false;
            rung.InstructionLines.Insert(at, empty);
            empty.IsEditing = true;
        }

        public bool CanSelectAllIlLine()
        {
            var rung = this.IlRung;
            return rung != null && rung.InstructionLines.Count > 0 && !rung.InstructionLines.Any(l => l.IsEditing || l.IsEditingComment);
        }

        public void SelectAllIlLine()
        {
            foreach (var line in this.IlRung.InstructionLines)
            {
                this.IlRung.SelectIlLine(line.SerialNumber, true);
            }
        }

        /// <summary>
        /// Moves the typing of the line being typed between its instruction and its comment.
        /// </summary>
        public void SwitchIlComment()
        {
            var line = this.IlRung == null ? null : this.IlRung.InstructionLines.FirstOrDefault(l => l.IsEditing || l.IsEditingComment);
            if (line != null)
            {
                var comment = !line.IsEditingComment;
                line.IsEditing = !comment;
                line.IsEditingComment = comment;
            }
        }

        public bool CanUnSelectAllInstructionsLines()
        {
            return this.Rungs.Any(r => r.SelectedInstructions.Count > 0);
        }

        /// <summary>
        /// Unselects the instruction lines of every rung.
        /// </summary>
        public void UnSelectAllInstructionsLines()
        {
            foreach (var rung in this.Rungs)
            {
                rung.UnSelectAllInstructionsLines();
            }
        }

        /// <summary>
        /// Moves the typing from a line to another (by their numbers), in the same part of the line;
        /// empty lines left go.
        /// </summary>
        public void ChangeLine(int fromSerialNumber, int toSerialNumber)
        {
            var rung = this.IlRung;
            var from = rung == null ? null : rung.InstructionLines.FirstOrDefault(l => l.SerialNumber == fromSerialNumber);
            var to = rung == null ? null : rung.InstructionLines.FirstOrDefault(l => l.SerialNumber == toSerialNumber);
            if (from == null || to == null)
            {
                return;
            }

            var comment = from.IsEditingComment;
            from.IsEditing = false;
            from.IsEditingComment = false;
            // The line typed is committed by its view as its edit ends, which lists the lines again.
            to = rung.InstructionLines.FirstOrDefault(l => l.SerialNumber == toSerialNumber) ?? to;
            rung.RemoveEmptyLines(to);
            rung.SelectIlLine(toSerialNumber, true);
            to.IsEditing = !comment;
            to.IsEditingComment = comment;
        }

        #endregion

        #region Copy and paste

        /// <summary>
        /// Gets what a copy takes: the selected rung's elements or lines, else the selected rungs.
        /// </summary>
        protected override CopyType SelectionCopyType
        {
            get { return this.SelectedRungs.Count > 1 ? CopyType.Rungs : CopyType.Rung; }
        }

        private IList<LadderElementViewModel> SelectedLadderElements
        {
            get { return this.LadderRung == null ? new List<LadderElementViewModel>() : this.LadderRung.SelectedElements.Where(e => !e.IsEmpty && !e.IsFloating).ToList(); }
        }

        public override bool CanCopy()
        {
            var project = SoMachineBasicContext.Instance.CurrentProject;
            return project != null && !project.IsPasswordLocked
                && (this.SelectedLadderElements.Count > 0 || (this.IlRung != null && this.IlRung.SelectedInstructions.Count > 0) || this.SelectedRungs.Count > 0);
        }

        /// <summary>
        /// Copies the selected elements of the selected ladder rung, else its selected lines, else the selected rungs.
        /// </summary>
        public override void Copy()
        {
            if (this.SelectedLadderElements.Count > 0)
            {
                this.LadderRung.CopyLadderElements(this.SelectedLadderElements);
            }
            else if (this.IlRung != null && this.IlRung.SelectedInstructions.Count > 0)
            {
                this.IlRung.CopyInstructions();
            }
            else
            {
                this.CopySelectedRungsCommandExecute();
            }
        }

        public override bool CanCut()
        {
            return this.CanEdit && this.CanCopy();
        }

        /// <summary>
        /// Cuts what <see cref="Copy"/> copies.
        /// </summary>
        public override void Cut()
        {
            if (this.SelectedLadderElements.Count > 0)
            {
                var elements = this.SelectedLadderElements;
                this.UnselectAllLadderItems();
                elements[0].ParentRung.CutLadderElements(elements);
            }
            else if (this.IlRung != null && this.IlRung.SelectedInstructions.Count > 0)
            {
                this.IlRung.CutInstructions();
            }
            else
            {
                this.CopySelectedRungsCommandExecute();
                this.DeleteSelectedRungCommandExecute();
            }
        }

        /// <summary>
        /// Tells whether the clipboard can be pasted: rungs, elements at a selected cell of a ladder
        /// rung, lines in an IL rung.
        /// </summary>
        public override bool CanPaste()
        {
            var data = ClipboardHelper<object>.GetClipboardData();
            return this.PasteRungsCommandCanExecute()
                || (this.CanEdit && data is List<LadderEntity> && this.SelectedCell != null)
                || (this.CanEdit && data is string[] && this.IlRung != null);
        }

        public override void Paste()
        {
            var data = ClipboardHelper<object>.GetClipboardData();
            if (data is List<LadderEntity>)
            {
                var cell = this.SelectedCell;
                this.LadderRung.PasteLadderElements(new LadderCell { Row = cell.Row, Column = cell.Column });
            }
            else if (data is string[])
            {
                this.IlRung.PasteInstructions();
            }
            else
            {
                this.PasteRungsCommandExecute(-1);
            }
        }

        #endregion
    }
}
