using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Behaviors;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    /// <summary>
    /// The grid of a rung's ladder (the items panel of the rung view's ladder): it places each element
    /// in its cells, finds the cell under a point, and draws links cell by cell, from the mouse (a
    /// drawing tool pressed on a cell, then moved from cell to cell) or from the keyboard (one cell per
    /// arrow key). Each step is drawn through the rung's controller, which keeps or refuses it; a
    /// drawing cancelled erases the links it added. With another tool (the pointer, or an element's tool
    /// kept after it was placed) a click selects the element or cell under it, and an element is dragged
    /// to another cell. An element whose cell or size changes is placed again at once. A function block
    /// dragged from the object grids follows the pointer cell by cell and is placed where it is dropped.
    /// </summary>
    public class LadderPanel : DropableFunctionBlockFromWorkspaceView
    {
        private readonly Stack<Tuple<int, int, DrawingDirection>> _drawnLinks = new Stack<Tuple<int, int, DrawingDirection>>();
        private readonly HashSet<LadderElementViewModel> _placedElements = new HashSet<LadderElementViewModel>();
        private LadderCell _drawingCell;
        private bool _drawingFromMouse;
        private LadderElementViewModel _draggedElement;
        private Point _dragStart;
        private LadderCell _dropCell;

        public LadderPanel()
        {
            this.Background = Brushes.Transparent;
            this.Focusable = true;
            this.AllowDrop = true;
            this.OnCustomDragEnter += (sender, e) => { this._dropCell = null; this.OnFunctionBlockDragOver(sender, e); };
            this.OnCustomDragOver += this.OnFunctionBlockDragOver;
            this.OnCustomDragLeave += this.OnFunctionBlockDragLeave;
        }

        /// <summary>
        /// Gets the number of rows of the rung: those used and a free one below them.
        /// </summary>
        public int RowsCount
        {
            get
            {
                var rung = this.Rung;
                if (rung != null)
                {
                    return rung.LadderRowsCount;
                }

                return this.Elements.Select(e => e.Row + e.Height).DefaultIfEmpty(0).Max() + 1;
            }
        }

        /// <summary>
        /// Gets whether a link is being drawn.
        /// </summary>
        public bool IsDrawing
        {
            get { return this._drawingCell != null; }
        }

        /// <summary>
        /// Gets whether an element is being dragged.
        /// </summary>
        public bool IsDragging
        {
            get { return this._draggedElement != null; }
        }

        private RungController Rung
        {
            get { return this.DataContext as RungController; }
        }

        private int ColumnCount
        {
            get { return this.Rung != null ? this.Rung.ColumnCount : LadderSettings.ColumnCount; }
        }

        private IEnumerable<LadderElementViewModel> Elements
        {
            get { return this.InternalChildren.OfType<FrameworkElement>().Select(c => c.DataContext).OfType<LadderElementViewModel>(); }
        }

        /// <summary>
        /// Gets the cell under a point of the panel, for the tool selected; null outside the grid.
        /// </summary>
        public new LadderCell GetCell(Point point)
        {
            var column = (int)Math.Floor(point.X / LadderSettings.CellWidth);
            var row = (int)Math.Floor(point.Y / LadderSettings.CellHeight);
            if (point.X < 0 || point.Y < 0 || column >= this.ColumnCount)
            {
                return null;
            }

            return new LadderCell { Row = row, Column = column, Type = ProgramEditorContext.SelectedTool };
        }

        /// <summary>
        /// Starts drawing a link from a cell; with no cell, from the right edge of the selected element
        /// (from the keyboard) or from the cell under the mouse.
        /// </summary>
        public void BeginDrawLine(LadderCell startCell, bool fromKeyboard)
        {
            var start = startCell;
            if (start == null && fromKeyboard && this.Rung != null)
            {
                var selected = this.Rung.SelectedLadderItems.OfType<LadderElementViewModel>().FirstOrDefault();
                if (selected != null)
                {
                    start = new LadderCell { Row = selected.Row, Column = selected.Column + selected.Width - 1, Type = ProgramEditorContext.SelectedTool };
                }
            }

            start = start ?? this.GetCell(Mouse.GetPosition(this)) ?? new LadderCell { Type = ProgramEditorContext.SelectedTool };
            this._drawnLinks.Clear();
            this._drawingCell = start;
            this._drawingFromMouse = !fromKeyboard;
            if (this._drawingFromMouse)
            {
                this.CaptureMouse();
            }

            this.InvalidateVisual();
        }

        /// <summary>
        /// Draws the link one cell further. Without "draw anywhere" the drawing ends on the first cell
        /// that holds an element: the link reaches the element and goes no further.
        /// </summary>
        public bool DrawInDirection(DrawingDirection direction, bool drawAnywhere)
        {
            if (!this.IsDrawing)
            {
                this.BeginDrawLine(null, true);
            }

            var rung = this.Rung;
            var from = this._drawingCell;
            var next = Neighbour(from, direction);
            if (rung == null || next.Row < 0 || next.Row >= this.RowsCount || !DrawingHelper.IsDrawingMoveValid(from.Row, from.Column, next, this.ColumnCount))
            {
                return false;
            }

            var existed = HasConnection(rung, from.Row, from.Column, direction);
            if (!rung.DrawConnection(from.Row, from.Column, direction))
            {
                return false;
            }

            if (!existed)
            {
                this._drawnLinks.Push(Tuple.Create(from.Row, from.Column, direction));
            }

            this._drawingCell = next;
            this.InvalidateVisual();
            if (!drawAnywhere && this.ElementAt(next.Row, next.Column) != null)
            {
                this.EndDrawing(true, null);
            }

            return true;
        }

        /// <summary>
        /// Ends the drawing: drawn on to the end cell when one is given, then kept, or erased when not
        /// to be kept.
        /// </summary>
        public void EndDrawing(bool keep, LadderCell endCell)
        {
            if (!this.IsDrawing)
            {
                return;
            }

            if (endCell != null)
            {
                this.DrawTo(endCell);
            }

            if (!keep)
            {
                this.EraseDrawnLinks();
            }

            this.StopTracking();
        }

        /// <summary>
        /// Drops the link being drawn, erasing the links it added; true when a link was being drawn.
        /// </summary>
        public bool CancelDrawing()
        {
            if (!this.IsDrawing)
            {
                return false;
            }

            this.EraseDrawnLinks();
            this.StopTracking();
            return true;
        }

        /// <summary>
        /// Drops the element being dragged, which stays where it was.
        /// </summary>
        public void CancelDragging()
        {
            if (this._draggedElement != null)
            {
                this._draggedElement = null;
                this.Cursor = null;
                this.ReleaseMouseCapture();
            }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            this.FollowElements();
            foreach (UIElement child in this.InternalChildren)
            {
                var element = (child as FrameworkElement)?.DataContext as LadderElementViewModel;
                var size = element == null ? availableSize : new Size(element.Width * LadderSettings.CellWidth, element.Height * LadderSettings.CellHeight);
                child.Measure(size);

                // A floating element (made again at each cell a dragged block crosses) takes no pointer: the drag's
                // events go to the panel and the elements that stay, so its leave reaches the panel.
                child.IsHitTestVisible = element == null || !element.IsFloating;
            }

            return new Size(this.ColumnCount * LadderSettings.CellWidth, this.RowsCount * LadderSettings.CellHeight);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (UIElement child in this.InternalChildren)
            {
                var element = (child as FrameworkElement)?.DataContext as LadderElementViewModel;
                if (element == null)
                {
                    child.Arrange(new Rect(0, 0, 0, 0));
                    continue;
                }

                child.Arrange(new Rect(element.Column * LadderSettings.CellWidth, element.Row * LadderSettings.CellHeight,
                    element.Width * LadderSettings.CellWidth, element.Height * LadderSettings.CellHeight));
            }

            return finalSize;
        }

        /// <summary>
        /// Draws the left power rail and, while drawing, a frame on the cell the link has reached.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            var rail = new Pen(Brushes.Gray, 2);
            dc.DrawLine(rail, new Point(0, 0), new Point(0, this.RowsCount * LadderSettings.CellHeight));
            if (this.IsDrawing)
            {
                dc.DrawRectangle(null, new Pen(Brushes.Blue, 1),
                    new Rect(this._drawingCell.Column * LadderSettings.CellWidth, this._drawingCell.Row * LadderSettings.CellHeight, LadderSettings.CellWidth, LadderSettings.CellHeight));
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            var cell = this.GetCell(e.GetPosition(this));
            if (cell == null || this.Rung == null)
            {
                return;
            }

            var tool = ProgramEditorContext.SelectedTool;
            if (DrawingHelper.IsDrawingTool(tool) || tool == ProgramElementTypes.DrawAnywhere || tool == ProgramElementTypes.FreeDrawing)
            {
                this.BeginDrawLine(cell, false);
                e.Handled = true;
            }
            else
            {
                if (this.Rung.PouController != null)
                {
                    this.Rung.PouController.UpdateLadderSelection(this.Rung.GetCell(cell.Row, cell.Column), false);
                }

                // Keys go to the editor, after the program tree has focused the rung selected.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => this.Focus()));

                this._draggedElement = this.ElementAt(cell.Row, cell.Column);
                this._dragStart = this.PointToScreen(e.GetPosition(this));
                if (this._draggedElement != null)
                {
                    this.CaptureMouse();
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (this.IsDrawing && this._drawingFromMouse && e.LeftButton == MouseButtonState.Pressed)
            {
                var cell = this.GetCell(e.GetPosition(this));
                if (cell != null)
                {
                    this.DrawTo(cell);
                }
            }
            else if (this._draggedElement != null && e.LeftButton == MouseButtonState.Pressed)
            {
                this.Cursor = Cursors.SizeAll;
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            var cell = this.GetCell(e.GetPosition(this));
            if (this.IsDrawing && this._drawingFromMouse)
            {
                this.EndDrawing(true, cell);
                e.Handled = true;
            }
            else if (this._draggedElement != null)
            {
                var element = this._draggedElement;
                this.CancelDragging();
                // A click is no drag, though the rung scrolled under the pointer to show the element selected.
                var moved = (this.PointToScreen(e.GetPosition(this)) - this._dragStart).Length > SystemParameters.MinimumHorizontalDragDistance;
                if (moved && cell != null && (cell.Row != element.Row || cell.Column != element.Column))
                {
                    this.Move(element, cell);
                }
            }
        }

        protected override void OnLostMouseCapture(MouseEventArgs e)
        {
            base.OnLostMouseCapture(e);
            this._draggedElement = null;
            this.Cursor = null;
        }

        /// <summary>
        /// The function block dragged is made again, floating, at each new cell under the pointer.
        /// </summary>
        private void OnFunctionBlockDragOver(object sender, DragEventArgs e)
        {
            var cell = this.GetCell(e.GetPosition(this));
            var dragged = e.Data.GetData(typeof(DraggedObject<string>)) as DraggedObject<string>;
            if (this.Rung != null && cell != null && dragged != null && (this._dropCell == null || this._dropCell.Row != cell.Row || this._dropCell.Column != cell.Column))
            {
                this._dropCell = cell;
                this.UpdateDraggedLadderElement(dragged.Value, cell, this.Rung);
            }
        }

        /// <summary>
        /// The function block dragged out of the rung goes.
        /// </summary>
        private void OnFunctionBlockDragLeave(object sender, DragEventArgs e)
        {
            this._dropCell = null;
            if (this.Rung != null)
            {
                this.Rung.ResetTemporaryItems(false);
            }
        }

        /// <summary>
        /// Listens (weakly) to the cells of the elements shown, and no longer to those gone.
        /// </summary>
        private void FollowElements()
        {
            var elements = new HashSet<LadderElementViewModel>(this.Elements);
            foreach (var gone in this._placedElements.Where(e => !elements.Contains(e)).ToList())
            {
                PropertyChangedEventManager.RemoveHandler(gone, this.OnElementPropertyChanged, string.Empty);
                this._placedElements.Remove(gone);
            }

            foreach (var element in elements.Where(e => this._placedElements.Add(e)))
            {
                PropertyChangedEventManager.AddHandler(element, this.OnElementPropertyChanged, string.Empty);
            }
        }

        private void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Row" || e.PropertyName == "Column" || e.PropertyName == "Width" || e.PropertyName == "Height" || e.PropertyName == "IsFloating")
            {
                this.InvalidateMeasure();
                this.InvalidateVisual();
            }
        }

        private static LadderCell Neighbour(LadderCell cell, DrawingDirection direction)
        {
            var row = cell.Row + (direction == DrawingDirection.Down ? 1 : direction == DrawingDirection.Up ? -1 : 0);
            var column = cell.Column + (direction == DrawingDirection.Right ? 1 : direction == DrawingDirection.Left ? -1 : 0);
            return new LadderCell { Row = row, Column = column, Type = cell.Type };
        }

        /// <summary>
        /// Whether the link from a cell to its neighbour is already there: the side of the cell
        /// towards the neighbour is connected.
        /// </summary>
        private static bool HasConnection(RungController rung, int row, int column, DrawingDirection direction)
        {
            var side = direction == DrawingDirection.Right ? Connections.Right
                : direction == DrawingDirection.Left ? Connections.Left
                : direction == DrawingDirection.Down ? Connections.Down : Connections.Up;
            return rung.Entity.LadderEntities.Any(e => e.Row == row && e.Column <= column && column < e.Column + e.Width && (e.Connections & side) != 0);
        }

        private LadderElementViewModel ElementAt(int row, int column)
        {
            return this.Elements.FirstOrDefault(e => e.Row <= row && row < e.Row + e.Height && e.Column <= column && column < e.Column + e.Width
                && e.ElementType != ProgramElementTypes.None && e.ElementType != ProgramElementTypes.HorizontalLink && e.ElementType != ProgramElementTypes.VerticalLink);
        }

        /// <summary>
        /// Draws from the cell reached to a cell, one neighbour at a time (columns first), and stops at
        /// the first step refused.
        /// </summary>
        private void DrawTo(LadderCell cell)
        {
            var drawAnywhere = ProgramEditorContext.SelectedTool == ProgramElementTypes.DrawAnywhere;
            while (this.IsDrawing && (this._drawingCell.Row != cell.Row || this._drawingCell.Column != cell.Column))
            {
                if (!this.DrawInDirection(DrawingHelper.FindDrawingDirection(this._drawingCell.Column, this._drawingCell.Row, cell), drawAnywhere))
                {
                    return;
                }
            }
        }

        private void EraseDrawnLinks()
        {
            var rung = this.Rung;
            while (rung != null && this._drawnLinks.Count > 0)
            {
                var link = this._drawnLinks.Pop();
                rung.EraseConnection(link.Item1, link.Item2, link.Item3);
            }
        }

        private void StopTracking()
        {
            this._drawnLinks.Clear();
            this._drawingCell = null;
            if (this._drawingFromMouse)
            {
                this.ReleaseMouseCapture();
            }

            this.InvalidateVisual();
        }

        /// <summary>
        /// Moves an element to a cell through the rung's cut and paste; where the rung refuses the
        /// cell, the element goes back to its own.
        /// </summary>
        private void Move(LadderElementViewModel element, LadderCell cell)
        {
            var rung = this.Rung;
            var origin = new LadderCell { Row = element.Row, Column = element.Column, Type = element.ElementType };
            if (rung.CutLadderElements(new[] { element }) && !rung.PasteLadderElements(cell))
            {
                rung.PasteLadderElements(origin);
            }
        }
    }
}
