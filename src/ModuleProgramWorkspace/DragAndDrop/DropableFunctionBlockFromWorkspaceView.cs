/*
 * Runs a function block drag over a ladder editing canvas through the drag-and-drop service's
 * preview and commit cycle. Each drag-over sorts the pointer into the edge bands, which close the
 * preview, or the inner area, where the first move opens a preview and later moves update it. A
 * private flag records whether a preview is open, so begin and end calls stay paired and a drop
 * commits only while one is open. While inside, the selected rung's viewport is shifted when the
 * pointer's grid row reaches its first or last displayed row. Derived classes listen to the
 * protected custom events and set the dragged element through UpdateDraggedLadderElement. A drag
 * leave off the canvas, by any side, closes the preview too.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop
{
    public abstract class DropableFunctionBlockFromWorkspaceView : Canvas
    {
        private readonly IDragAndDropService _dragAndDropService;

        /// <summary>
        /// Stays null until OnLoaded finds the workspace view, and GetCell and ManageDragOver then
        /// skip all work that needs a controller.
        /// </summary>
        private ProgramWorkspacePresenter _presenter;

        /// <summary>
        /// True from ManageDragEnter until ManageDragLeave or OnDrop, that is, exactly while a
        /// preview opened by BeginPreviewDropFunctionBlock is still open.
        /// </summary>
        private bool _isOverControl;
        /// <summary>
        /// True from a drag leave until the drag enters the canvas or one of its elements again.
        /// </summary>
        private bool _isLeaving;
        /// <summary>
        /// Set only through UpdateDraggedLadderElement; while it is null no viewport shifting
        /// happens and DragOverFunctionBlock receives null.
        /// </summary>
        private LadderElementViewModel _dragElementViewModel;

        /// <summary>
        /// Raised after the service has been updated, passing this canvas and the original drag
        /// arguments.
        /// </summary>
        protected event EventHandler<DragEventArgs> OnCustomDragEnter;
        protected event EventHandler<DragEventArgs> OnCustomDragOver;
        protected event EventHandler<DragEventArgs> OnCustomDragLeave;
        protected event EventHandler<DragEventArgs> OnCustomDrop;

        protected DropableFunctionBlockFromWorkspaceView()
        {            
            //IDragAndDropService passé au constructeur car il s'agit de l'UI => Prism ne peut pas injecter en dependencies.
            _dragAndDropService = ServiceLocator.Current.GetInstance<IDragAndDropService>();
            
            // The presenter lookup waits for Loaded because the control has no visual ancestors
            // while it is being constructed.
            Loaded += OnLoaded;
        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            // Configuration drags are left alone here, so no preview is opened or committed for
            // them.
            if (_dragAndDropService.IsDraggingConfiguration)
                return;

            if (!_isOverControl)
                return;

            // The element of this canvas is reported again (a drop right after the enter, or after
            // another canvas's late leave, finds the service still on that canvas), and the preview is
            // closed before the commit, matching the close that ManageDragLeave performs.
            _dragAndDropService.DragOverFunctionBlock(_dragElementViewModel);
            _dragAndDropService.EndPreviewDropFunctionBlock();
            _dragAndDropService.CommitDropFunctionBlock();

            RaiseCustomDrop(e);
            // Clearing the flag makes the next drag start again with ManageDragEnter.
            _isOverControl = false;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            if (_dragAndDropService.IsDraggingConfiguration)
                return;

            // The right band is 80 units wide, the left band is anything left of zero (column 0
            // takes a drop), the top band anything above zero and the bottom band is 10 units. For
            // example, with ActualWidth 800 a pointer at X 750 is past 720, so it counts as leaving.
            const int borderSize = 80;
            var mousePos = e.GetPosition(this);

            //Si on est dans les espaces de gauche
            if ((Math.Floor(Math.Abs(mousePos.X)) >= 0) && (mousePos.X < 0) ||
                //à droite 
                ((Math.Truncate(mousePos.X) <= ActualWidth) && (mousePos.X > ActualWidth - borderSize)) ||
                //en haut
                ((Math.Floor(Math.Abs(mousePos.Y)) >= 0) && (mousePos.Y < 0)) ||
                //en bas
                ((Math.Truncate(mousePos.Y) <= ActualHeight) && (mousePos.Y > ActualHeight - 10.0)))
            {
                ManageDragLeave(e);
                return;
            }

            // A later move inside only refreshes the open preview.
            if (_isOverControl)
            {
                ManageDragOver(e);
                return;
            }

            ManageDragEnter(e);
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            // The pointer went onto the canvas or one of its elements: the leave before it was no
            // leave of the canvas.
            _isLeaving = false;
        }

        protected override void OnDragLeave(DragEventArgs e)
        {
            base.OnDragLeave(e);
            // The leave comes before the enter of what the pointer went onto (its point is not the
            // pointer's), or alone when the drag leaves the window or is cancelled: once that move's
            // events are through, a pointer that entered nothing of the canvas has left it.
            _isLeaving = true;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (_isLeaving)
                {
                    _isLeaving = false;
                    ManageDragLeave(e);
                }
            }));
        }

        protected void OnLoaded(object sender, RoutedEventArgs e)
        {
            // If no ModuleProgramWorkspaceView encloses this canvas, the presenter stays null.
            var view = this.FindVisualAncestor<ModuleProgramWorkspaceView>();
            if (view != null)
            {
                _presenter  = view.Presenter;
            }
        }

        protected void OnUnLoaded(object sender, RoutedEventArgs e)
        {
            _presenter = null;
        }

        private void ManageDragEnter(DragEventArgs e)
        {
            _isOverControl = true;
            _dragAndDropService.BeginPreviewDropFunctionBlock();
            RaiseCustomDragEnter(e);
        }
        private void ManageDragOver(DragEventArgs e)
        {
            var mousePos = e.GetPosition(this);
            // The as cast gives null when the selected POU is not ladder, which skips viewport
            // shifting.
            var controller = _presenter == null ? null : _presenter.SelectedPouController as IlLadderController;   
         
            if (controller != null && controller.SelectedRung != null && controller.SelectedRung.AttachedView != null)
            {
                var rung = controller.SelectedRung.AttachedView as RungControl;
                // Shifting is allowed only when the rung has more than one row to spare beyond the
                // element's height. With 5 rows, a height-3 element leaves 2 and qualifies, but a
                // height-4 element leaves 1 and does not.
                if (rung != null && _dragElementViewModel != null  && rung.LadderRowsCount - _dragElementViewModel.Height > 1)
                {
                    var cell = GetCell(mousePos);
                    if (cell != null)
                    {
                        // Hitting the first displayed row moves the view up unless that row is 0,
                        // and hitting the last displayed row moves it down unless that row is the
                        // final one.
                        var newCell = cell.Row;
                        //scroll to up
                        if (newCell == rung.InstructionViewportMonitor.FirstLadderCellDisplayed && newCell != 0)
                        {
                            rung.InstructionViewportMonitor.ChangeLadderCell(true, false);
                        }
                        // Scroll to down
                        else if (newCell == rung.InstructionViewportMonitor.LastLadderCellDisplayed && newCell != rung.LadderRowsCount - 1)
                        {
                            rung.InstructionViewportMonitor.ChangeLadderCell(false, false);
                        }
                    }
                }
            }
            // The element is reported on every inside move, whether or not the view shifted.
            _dragAndDropService.DragOverFunctionBlock(_dragElementViewModel);

            RaiseCustomDragOver(e);
        }

        private void ManageDragLeave(DragEventArgs e)
        {
            // Pointer moves in the edge bands arrive here repeatedly, so only the first one ends
            // the preview.
            if (!_isOverControl)
                return;

            _isOverControl = false;
            _dragAndDropService.EndPreviewDropFunctionBlock();

            RaiseCustomDragLeave(e);
        }

        private void RaiseCustomDragEnter(DragEventArgs e)
        {
            if (OnCustomDragEnter != null)
                OnCustomDragEnter(this, e);
        }

        private void RaiseCustomDragOver(DragEventArgs e)
        {
            if (OnCustomDragOver != null)
                OnCustomDragOver(this, e);
        }

        private void RaiseCustomDragLeave(DragEventArgs e)
        {
            if (OnCustomDragLeave != null)
                OnCustomDragLeave(this, e);
        }

        private void RaiseCustomDrop(DragEventArgs e)
        {
            if (OnCustomDrop != null)
                OnCustomDrop(this, e);
        }

        /// <summary>
        /// Row and column are the pointer offset divided by the cell size and truncated. If
        /// CellWidth were 100 and CellHeight 50, point (250, 120) would give column 2, row 2. The
        /// result is null outside the canvas or past ColumnCount, but the row is not checked
        /// against the rung's row count.
        /// </summary>
        public LadderCell GetCell(Point mousePosition)
        {
            if (_presenter == null || _presenter.SelectedPouController == null)
                return null;
            var controller = _presenter.SelectedPouController as IlLadderController;
            if (controller == null)
                return null;
            var colonne = (int)(mousePosition.X / LadderSettings.CellWidth);
            var ligne = (int)(mousePosition.Y / LadderSettings.CellHeight);
            if (colonne >= controller.ColumnCount || mousePosition.X < 0 || mousePosition.Y < 0 || mousePosition.Y > ActualHeight || mousePosition.X > ActualWidth)
                return null;
            // The generic drag tool is given to the cell as a normal contact.
            var type = ProgramEditorContext.SelectedTool;
            if (type == Entities.Program.ProgramElementTypes.DRAG)
                type = Entities.Program.ProgramElementTypes.NormalContact;

            var cell = new LadderCell { Row = ligne, Column = colonne, Type = type };
            return cell;
        }

        /// <summary>
        /// The rung controller builds the element for the address at the given cell, and the stored
        /// result drives the row-spare check and service updates during drag-over.
        /// </summary>
        protected LadderElementViewModel UpdateDraggedLadderElement(string address, LadderCell newCell, RungController rungController)
        {
            _dragElementViewModel = rungController.AddNewElementCustomDragDrop(address, newCell, true);
            return _dragElementViewModel;
        }
    }
}
