using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// Keyboard edition of a rung: the selected cells (an empty cell is shown by a temporary element),
    /// the floating element that follows the selection until it is dropped (placed by the rules of
    /// <see cref="AddNewElement(ProgramElementTypes, LadderCell)"/>), the branch opened for it, and
    /// the rows and lines shown.
    /// </summary>
    public partial class RungController
    {
        private readonly List<LadderElementViewModel> _branchItems = new List<LadderElementViewModel>();
        private RungViewModel _rungViewModel;
        private bool _isRenamed;
        private int _displayedRowsCount;
        private int _displayedLinesCount;

        /// <summary>
        /// Gets the selected elements and cells of the ladder, the last one selected last.
        /// </summary>
        public IEnumerable<LadderElementViewModel> SelectedElements
        {
            get { return this.SelectedLadderItems.OfType<LadderElementViewModel>(); }
        }

        /// <summary>
        /// Gets whether the rung may be edited: its project is not protected.
        /// </summary>
        public bool CanEditRung
        {
            get
            {
                var project = SoMachineBasicContext.Instance.CurrentProject;
                return project != null && !project.IsPasswordLocked;
            }
        }

        /// <summary>
        /// Gets the view model of the rung's header.
        /// </summary>
        public RungViewModel RungViewModel
        {
            get { return this._rungViewModel ?? (this._rungViewModel = new RungViewModel(this.Entity)); }
        }

        /// <summary>
        /// Gets or sets whether the rung's name is being typed.
        /// </summary>
        public bool IsRenamed
        {
            get { return this._isRenamed; }
            set
            {
                this._isRenamed = value;
                this.RaisePropertyChanged("IsRenamed");
            }
        }

        /// <summary>
        /// Gets the number of ladder rows shown (the rows used by the elements shown and a free one).
        /// </summary>
        public int DisplayedRowsCount
        {
            get { return Math.Max(this._displayedRowsCount, this.LadderRowsCount); }
        }

        /// <summary>
        /// Gets the number of instruction lines shown.
        /// </summary>
        public int DisplayedLinesCount
        {
            get { return Math.Max(this._displayedLinesCount, this.InstructionLines.Count); }
        }

        #region Floating elements

        /// <summary>
        /// Adds a new element floating at the selected cell (an output at the last columns; with
        /// vertical outputs, in the first row from there whose output cells are free). It carries the
        /// connections given (a vertical link only its vertical ones) and is placed when dropped.
        /// Returns null, reported, for a tool that places no element.
        /// </summary>
        public LadderElementViewModel AddNewElement(ProgramElementTypes type, Connections connections, bool verticalOutputs)
        {
            var kind = type == ProgramElementTypes.HorizontalLinkGroup ? ProgramElementTypes.HorizontalLink : type;
            if (!LadderElementFactory.IsElement(kind) && kind != ProgramElementTypes.VerticalLink)
            {
                this.Report("This tool places no element.");
                return null;
            }

            this.ResetTemporaryItems(false);

            int width, height;
            LadderElementFactory.GetSize(kind, out width, out height);
            var cursor = this.SelectedElements.LastOrDefault();
            var row = cursor == null ? 0 : cursor.Row;
            var column = cursor == null ? 0 : cursor.Column;
            if (LadderIlConverter.IsOutput(kind))
            {
                column = this.ColumnCount - width;
                while (verticalOutputs && this.CellsOf(row, column, width, height).Any(e => !IsLink(e)))
                {
                    row++;
                }
            }

            var entity = new LadderEntity
            {
                ElementType = kind,
                Row = row,
                Column = Math.Max(0, Math.Min(column, this.ColumnCount - 1 - width)),
                Width = width,
                Height = height,
                Connections = kind == ProgramElementTypes.VerticalLink ? connections & Connections.Vertical : Connections.Horizontal | (connections & Connections.Vertical)
            };
            if (LadderIlConverter.IsOutput(kind))
            {
                entity.Column = column;
            }

            var element = LadderElementFactory.Create(entity, this);
            element.BackupPosition = new LadderCell { Row = -1, Column = -1, Type = kind };
            element.StoreTemporaryConnection();
            this.FitConnections(element);
            element.IsFloating = true;
            this.LadderElements.Add(element);
            return element;
        }

        /// <summary>
        /// Adds the element of a function block dragged from the object views, floating at a cell with
        /// the block's address (the one made for the drag before goes); dropped at once unless floating.
        /// Returns null for an address of no function block.
        /// </summary>
        public LadderElementViewModel AddNewElementCustomDragDrop(string address, LadderCell cell, bool isFloating)
        {
            var block = SoMachineBasicContext.Instance.PlcObjects.GetPlcObject(address, false) as IFunctionBlock;
            if (block == null || cell == null)
            {
                return null;
            }

            var element = this.AddNewElement(block.ProgramElementType, Connections.Horizontal, false);
            if (element == null)
            {
                return null;
            }

            element.Row = Math.Max(0, cell.Row);
            element.Column = Math.Max(0, Math.Min(cell.Column, this.ColumnCount - 1 - element.Width));
            element.Entity.Address = ((BasePlcObject)block).Address;
            this.FitConnections(element);
            if (!isFloating)
            {
                this.DropFloatingElements();
            }

            return element;
        }

        /// <summary>
        /// Makes the selected elements float from their cells, to be moved.
        /// </summary>
        public void LiftSelectedElements()
        {
            foreach (var element in this.SelectedElements.Where(e => this.Entity.LadderEntities.Contains(e.Entity) && !e.IsEmpty))
            {
                element.BackupPosition = new LadderCell { Row = element.Row, Column = element.Column, Type = element.ElementType };
                element.IsValidated = true;
                element.StoreInitialConnection();
                element.StoreTemporaryConnection();
                element.IsFloating = true;
            }
        }

        /// <summary>
        /// Moves a floating element by a cell; it stays in the rung (an output in its last columns).
        /// Returns false when it can't go there.
        /// </summary>
        public bool MoveFloatingElement(LadderElementViewModel element, DrawingDirection direction)
        {
            var row = element.Row + (direction == DrawingDirection.Down ? 1 : direction == DrawingDirection.Up ? -1 : 0);
            var column = element.Column + (direction == DrawingDirection.Right ? 1 : direction == DrawingDirection.Left ? -1 : 0);
            var lastColumn = element.IsFinal ? this.ColumnCount : this.ColumnCount - 1;
            if (row < 0 || row > this.LadderRowsCount || column < 0 || column + element.Width > lastColumn || (element.IsFinal && column != element.Column))
            {
                return false;
            }

            element.Row = row;
            element.Column = column;
            this.FitConnections(element);
            return true;
        }

        /// <summary>
        /// Drops the floating elements: a new element is placed, a moved one goes to its new cells, a
        /// vertical link joins its cell to the one above. What the rules refuse is reported: a new
        /// element goes, a moved one goes back.
        /// </summary>
        public void DropFloatingElements()
        {
            foreach (var element in this.LadderElements.Where(e => e.IsFloating).ToList())
            {
                element.IsFloating = false;
                if (element.ElementType == ProgramElementTypes.VerticalLink)
                {
                    this.LadderElements.Remove(element);
                    this.SelectedLadderItems.Remove(element);
                    if (element.Row == 0 || !this.DrawConnection(element.Row - 1, element.Column, DrawingDirection.Down))
                    {
                        this.Report("A link can't be drawn there.");
                    }

                    continue;
                }

                var entity = element.Entity;
                var refusal = this.PlacementRefusal(entity, entity.Row, entity.Column);
                if (refusal != null)
                {
                    this.Report(refusal);
                    this.RestoreBackupPosition(element);
                    continue;
                }

                int row = entity.Row, column = entity.Column;
                var connections = entity.Connections;
                if (element.IsValidated)
                {
                    entity.Row = element.BackupPosition.Row;
                    entity.Column = element.BackupPosition.Column;
                    entity.Connections = element.InitialConnection;
                }

                this.EditKeepingTemporaryItems(() =>
                {
                    entity.Connections = connections;
                    foreach (var replaced in this.CellsOf(row, column, entity.Width, entity.Height).Where(e => e != entity).ToList())
                    {
                        if (replaced.Row == row && replaced.Column == column + entity.Width - 1)
                        {
                            entity.Connections |= replaced.Connections & Connections.Vertical;
                        }

                        this.Entity.LadderEntities.Remove(replaced);
                    }

                    entity.Row = row;
                    entity.Column = column;
                    if (!this.Entity.LadderEntities.Contains(entity))
                    {
                        this.Entity.LadderEntities.Add(entity);
                    }

                    this.JoinVerticalLinks(entity);
                });
                element.IsValidated = true;
            }
        }

        /// <summary>
        /// Puts a floating element back: a moved one in its cells with its connections, a new one out.
        /// </summary>
        public void RestoreBackupPosition(LadderElementViewModel element)
        {
            element.IsFloating = false;
            if (element.IsValidated && element.BackupPosition != null && element.BackupPosition.Row >= 0)
            {
                element.Row = element.BackupPosition.Row;
                element.Column = element.BackupPosition.Column;
                element.Connections = element.InitialConnection;
                return;
            }

            this.LadderElements.Remove(element);
            this.SelectedLadderItems.Remove(element);
        }

        /// <summary>
        /// Takes out the temporary items: the branch opened, and unless kept the floating elements
        /// (new ones go, moved ones go back).
        /// </summary>
        public void ResetTemporaryItems(bool keepFloatingElements)
        {
            this.RemoveBranch();
            if (!keepFloatingElements)
            {
                foreach (var element in this.LadderElements.Where(e => e.IsFloating).ToList())
                {
                    this.RestoreBackupPosition(element);
                }
            }
        }

        private string PlacementRefusal(LadderEntity entity, int row, int column)
        {
            var output = LadderIlConverter.IsOutput(entity.ElementType);
            if (row < 0 || column < 0 || column + entity.Width > this.ColumnCount)
            {
                return "The element doesn't fit in the rung.";
            }

            if (!output && column + entity.Width > this.ColumnCount - 1)
            {
                return "The last column is kept for the coils.";
            }

            return this.CellsOf(row, column, entity.Width, entity.Height).Any(e => e != entity && !IsLink(e)) ? "The cell is already used." : null;
        }

        /// <summary>
        /// Gives a floating element the connections it carries that its cell takes: none up from the
        /// first row, no vertical link on the last column.
        /// </summary>
        private void FitConnections(LadderElementViewModel element)
        {
            var connections = element.TemporaryConnection;
            if (element.Row == 0)
            {
                connections &= ~Connections.Up;
            }

            if (element.Column + element.Width >= this.ColumnCount)
            {
                connections &= ~Connections.Vertical;
            }

            element.Connections = connections;
        }

        private void JoinVerticalLinks(LadderEntity entity)
        {
            var edge = entity.Column + entity.Width - 1;
            if ((entity.Connections & Connections.Up) != 0 && entity.Row > 0)
            {
                this.SetConnection(entity.Row - 1, edge, Connections.Down, true, true);
            }

            if ((entity.Connections & Connections.Down) != 0)
            {
                this.SetConnection(entity.Row + entity.Height, edge, Connections.Up, true, true);
            }
        }

        /// <summary>
        /// Makes a change of the ladder and keeps the temporary items shown (selected cells, floating
        /// elements) that the change would take out.
        /// </summary>
        private void EditKeepingTemporaryItems(Action change)
        {
            var temporary = this.LadderElements.Where(e => !this.Entity.LadderEntities.Contains(e.Entity)).ToList();
            this.EditLadder(change);
            foreach (var element in temporary.Where(e => !this.Entity.LadderEntities.Contains(e.Entity) && !this.LadderElements.Contains(e)))
            {
                this.LadderElements.Add(element);
            }
        }

        #endregion

        #region Branches

        /// <summary>
        /// Opens a branch for a floating element joined upwards: a link from the left end of its cell
        /// up to the row above (none on the first column, where the left rail joins the rows).
        /// </summary>
        public void UpdateBranch(LadderElementViewModel element)
        {
            this.RemoveBranch();
            if (element == null || !element.IsFloating || (element.Connections & Connections.Up) == 0 || element.Row == 0 || element.Column == 0)
            {
                return;
            }

            var link = new LadderElementViewModel(new LadderEntity { Row = element.Row, Column = element.Column - 1, Connections = Connections.Up }, this);
            this._branchItems.Add(link);
            this.LadderElements.Add(link);
        }

        /// <summary>
        /// Takes out the branch opened.
        /// </summary>
        public void RemoveBranch()
        {
            foreach (var link in this._branchItems)
            {
                this.LadderElements.Remove(link);
            }

            this._branchItems.Clear();
        }

        /// <summary>
        /// Draws the links of the branch opened into the rung.
        /// </summary>
        public void ValidateBranchingItem()
        {
            var links = this._branchItems.ToList();
            this.RemoveBranch();
            if (links.Count == 0)
            {
                return;
            }

            this.EditKeepingTemporaryItems(() =>
            {
                foreach (var link in links)
                {
                    this.SetConnection(link.Row, link.Column, Connections.Up, true, true);
                    this.SetConnection(link.Row - 1, link.Column, Connections.Down, true, true);
                }
            });
        }

        #endregion

        #region Cells, rows and lines

        /// <summary>
        /// Gets the element that covers a cell, or a temporary empty element shown there.
        /// </summary>
        public LadderElementViewModel GetCell(int row, int column)
        {
            var element = this.LadderElements.Where(e => !e.IsFloating && !this._branchItems.Contains(e)).GetItemFromCell(row, column);
            if (element == null)
            {
                element = new LadderElementViewModel(new LadderEntity { Row = row, Column = column }, this);
                this.LadderElements.Add(element);
            }

            return element;
        }

        /// <summary>
        /// Takes out the temporary empty elements that are not selected, but the one kept.
        /// </summary>
        public void RemoveEmptyCells(LadderElementViewModel keep)
        {
            foreach (var cell in this.LadderElements.Where(e => e.IsEmpty && e != keep && !e.IsFloating && !this._branchItems.Contains(e)
                && !this.Entity.LadderEntities.Contains(e.Entity) && !this.SelectedLadderItems.Contains(e)).ToList())
            {
                this.LadderElements.Remove(cell);
            }
        }

        /// <summary>
        /// Deletes an empty row (the row of the cell for Delete, the row above for Backspace) when rows
        /// below it hold elements: they move up. Returns false when it can't.
        /// </summary>
        public bool TryDeleteEmptyRow(int row, int column, bool isDeleteKey)
        {
            var target = isDeleteKey ? row : row - 1;
            var entities = this.Entity.LadderEntities;
            if (!this.CanEditRung || !this.IsLadderSelected || target < 0 || entities.Any(e => e.Row <= target && target < e.Row + e.Height) || !entities.Any(e => e.Row > target))
            {
                return false;
            }

            this.EditKeepingTemporaryItems(() =>
            {
                foreach (var entity in entities.Where(e => e.Row > target))
                {
                    entity.Row--;
                }
            });
            var cell = this.SelectedElements.FirstOrDefault(e => e.IsEmpty && !entities.Contains(e.Entity));
            if (cell != null)
            {
                cell.Row = target;
                cell.Column = column;
            }

            return true;
        }

        /// <summary>
        /// Inserts an empty row at a row: the elements from there move down, vertical links that
        /// crossed into the row go on through the new one.
        /// </summary>
        public void InsertLadderLine(int row)
        {
            var entities = this.Entity.LadderEntities;
            this.EditKeepingTemporaryItems(() =>
            {
                var crossing = entities.Where(e => e.Row < row && e.Row + e.Height == row && (e.Connections & Connections.Down) != 0).ToList();
                foreach (var entity in entities.Where(e => e.Row >= row))
                {
                    entity.Row++;
                }

                foreach (var entity in crossing)
                {
                    entities.Add(new LadderEntity { Row = row, Column = entity.Column + entity.Width - 1, Connections = Connections.Vertical });
                }
            });
        }

        /// <summary>
        /// Tells whether a row can be deleted: no element covers it and other rows together.
        /// </summary>
        public bool CanDeleteLadderLine(int row)
        {
            return row >= 0 && row < this.LadderRowsCount - 1
                && !this.Entity.LadderEntities.Any(e => e.Height > 1 && e.Row <= row && row < e.Row + e.Height);
        }

        /// <summary>
        /// Deletes a row and its elements: the rows below move up; vertical links left without an
        /// end go.
        /// </summary>
        public void DeleteLadderLine(int row)
        {
            var entities = this.Entity.LadderEntities;
            this.EditKeepingTemporaryItems(() =>
            {
                foreach (var entity in entities.Where(e => e.Row == row).ToList())
                {
                    entities.Remove(entity);
                }

                foreach (var entity in entities.Where(e => e.Row > row))
                {
                    entity.Row--;
                }

                foreach (var entity in entities.Where(e => e.Row + e.Height == row && (e.Connections & Connections.Down) != 0).ToList())
                {
                    var edge = entity.Column + entity.Width - 1;
                    if (!entities.Any(e => e.Row == row && e.Column + e.Width - 1 == edge && (e.Connections & Connections.Up) != 0))
                    {
                        this.SetConnection(entity.Row + entity.Height - 1, edge, Connections.Down, false, true);
                    }
                }
            });
        }

        /// <summary>
        /// Tells whether an empty column can be inserted at a column: no element nor vertical link
        /// would reach the last column (horizontal links pushed there go).
        /// </summary>
        public bool CanInsertLadderColumn(int column)
        {
            return column >= 0 && column < this.ColumnCount - 1 && !this.Entity.LadderEntities.Any(e => !LadderIlConverter.IsOutput(e.ElementType)
                && e.Column >= column && e.Column + e.Width + 1 > this.ColumnCount - 1 && e.ElementType != ProgramElementTypes.HorizontalLink);
        }

        /// <summary>
        /// Inserts an empty column at a column: the elements from there move right (outputs stay in
        /// the last columns); a horizontal link joins them to the cells on their left.
        /// </summary>
        public void InsertLadderColumn(int column)
        {
            var entities = this.Entity.LadderEntities;
            this.EditKeepingTemporaryItems(() =>
            {
                foreach (var entity in entities.Where(e => !LadderIlConverter.IsOutput(e.ElementType) && e.Column >= column).ToList())
                {
                    entity.Column++;
                    if (entity.Column + entity.Width > this.ColumnCount - 1)
                    {
                        entities.Remove(entity);
                    }
                    else if (entity.Column == column + 1 && (entity.Connections & Connections.Left) != 0)
                    {
                        entities.Add(new LadderEntity { ElementType = ProgramElementTypes.HorizontalLink, Row = entity.Row, Column = column, Connections = Connections.Horizontal });
                    }
                }
            });
        }

        /// <summary>
        /// Tells whether a column can be deleted: only links lie in it.
        /// </summary>
        public bool CanDeleteLadderColumn(int column)
        {
            return column >= 0 && column < this.ColumnCount - 1
                && this.Entity.LadderEntities.Where(e => e.Column <= column && column < e.Column + e.Width).All(IsLink);
        }

        /// <summary>
        /// Deletes a column and its links: the elements on its right move left (outputs stay in the
        /// last columns, a horizontal link keeps them joined).
        /// </summary>
        public void DeleteLadderColumn(int column)
        {
            var entities = this.Entity.LadderEntities;
            this.EditKeepingTemporaryItems(() =>
            {
                var outputs = entities.Where(e => LadderIlConverter.IsOutput(e.ElementType)).ToList();
                var joined = outputs.Where(o => entities.Any(e => e.Row == o.Row && e.Column + e.Width == o.Column)).ToList();
                foreach (var entity in entities.Where(e => e.Column == column && !LadderIlConverter.IsOutput(e.ElementType)).ToList())
                {
                    entities.Remove(entity);
                }

                foreach (var entity in entities.Where(e => !LadderIlConverter.IsOutput(e.ElementType) && e.Column > column))
                {
                    entity.Column--;
                }

                foreach (var output in joined.Where(o => !entities.Any(e => e.Row == o.Row && e.Column + e.Width == o.Column)))
                {
                    entities.Add(new LadderEntity { ElementType = ProgramElementTypes.HorizontalLink, Row = output.Row, Column = output.Column - 1, Connections = Connections.Horizontal });
                }
            });
        }

        /// <summary>
        /// Takes out the empty lines of the instruction list shown, but the one kept.
        /// </summary>
        public void RemoveEmptyLines(InstructionLineViewModel keep)
        {
            foreach (var line in this.InstructionLines.Where(l => l != keep && string.IsNullOrWhiteSpace(l.Text)).ToList())
            {
                this.InstructionLines.Remove(line);
                this.SelectedInstructions.Remove(line);
            }
        }

        /// <summary>
        /// Counts again the ladder rows and instruction lines shown; unless shrinking, the counts only grow.
        /// </summary>
        public void UpdateRungHeight(bool ladder, bool instructionList, bool shrink = false)
        {
            if (ladder)
            {
                var rows = this.LadderElements.Select(e => e.Row + e.Height).DefaultIfEmpty(0).Max() + 1;
                this._displayedRowsCount = shrink ? rows : Math.Max(rows, this._displayedRowsCount);
                this.RaisePropertyChanged("DisplayedRowsCount");
            }

            if (instructionList)
            {
                var lines = this.InstructionLines.Count;
                this._displayedLinesCount = shrink ? lines : Math.Max(lines, this._displayedLinesCount);
                this.RaisePropertyChanged("DisplayedLinesCount");
            }
        }

        /// <summary>
        /// Splits a line of the instruction list at a position: its end goes to a new line below. Both
        /// parts must be read, else the split is reported and not made.
        /// </summary>
        public bool SplitInstructionLine(int index, int position)
        {
            var text = this.IlLines()[index];
            position = Math.Max(0, Math.Min(position, text.Length));
            var first = text.Substring(0, position).TrimEnd();
            var second = text.Substring(position).Trim();
            var error = IlLine.Parse(first).Error;
            if (error != null)
            {
                this.Report(error);
                return false;
            }

            return this.EditIl(lines => { lines[index] = first; lines.Insert(index + 1, second); }, second);
        }

        #endregion
    }
}
