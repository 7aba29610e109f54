/*
 * Base control that accepts a device configuration dragged from the workspace. A drag that reaches
 * the inner area, more than 10 units from every edge, marks the control as hovered, switches the
 * ladder editor to the selection tool and starts a preview in the drag-and-drop service. Moving
 * back into the edge band ends the preview without applying it. A drop while hovered ends the
 * preview with apply and commits it to the rung found for the element's entity. Drags of function
 * blocks are ignored throughout.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop
{
    public abstract class DropableConfigurationFromWorkspaceView : Control
    {
        #region Fields

		/// <summary>
		/// The element under the drag, read from DataContext on Loaded. It is null when DataContext
		/// is of another type.
		/// </summary>
		private DeviceBasedLadderElementViewModel _elementViewModel;

		private readonly IDragAndDropService _dragAndDropService;
		protected ProgramWorkspacePresenter _presenter;

		/// <summary>
		/// Set on drag enter and cleared on leave or drop. It makes BeginPreviewDropConfiguration
		/// run once per entry and lets leave and drop act only after an enter.
		/// </summary>
		private bool _isOverControl;

		#endregion

        #region Constructors

        /// <summary>
        /// The service is resolved at construction, so the service locator must be configured
        /// before any instance is created.
        /// </summary>
        protected DropableConfigurationFromWorkspaceView()
		{
			_dragAndDropService = ServiceLocator.Current.GetInstance<IDragAndDropService>();
			Loaded += OnLoaded;
			Unloaded += OnUnloaded;
		}

        #endregion

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            if (_dragAndDropService.IsDraggingFunctionBlock)
                return;

            // on layout transform changes (zoom in/out) GetPosition returns 0,0
            // workaround: set the IsHitTestVisible = false on controller's content
            Point position = e.GetPosition(this);
            
	 	    // Math.Floor(Math.Abs(v)) >= 0 is always true, so each clause reduces to a check for a
	 	    // 10-unit band at one edge. With ActualWidth 100, X = 95 falls in the band and counts
	 	    // as a leave. X = 50 and Y = 50 is inside and counts as an enter. Negative positions
	 	    // are also below 10, so they count as the band.
	 	    if (Math.Floor(Math.Abs(position.X)) >= 0 && position.X < 10.0 ||
                Math.Truncate(position.X) <= ActualWidth && position.X > ActualWidth - 10.0 ||
                Math.Floor(Math.Abs(position.Y)) >= 0 && position.Y < 10.0 ||
                Math.Truncate(position.Y) <= ActualHeight && position.Y > ActualHeight - 10.0
                )
            {
                // mouse is near the control's border. Call DragLeave if needed.
                if (_isOverControl)
                {
                    ManageDragLeave(e);
                }
                return;
            }
            // Already hovered, so nothing is done; this keeps the preview from restarting on every
            // DragOver.
            if(_isOverControl)
                return;
            ManageDragEnter(e);
        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            
            // A drop counts only if the drag had reached the inner area first.
            if(_dragAndDropService.IsDraggingFunctionBlock || !_isOverControl)
                return;

            ManageDrop(e);
        }

        protected virtual void OnLoaded(object sender, RoutedEventArgs e)
        {
			_elementViewModel = DataContext as DeviceBasedLadderElementViewModel;

            // The presenter comes from the nearest ModuleProgramWorkspaceView up the visual tree.
            // If there is none, _presenter stays unset.
            var workspaceView = TreeHelper.FindVisualAncestor<ModuleProgramWorkspaceView>(this);
            if (workspaceView != null)
            {
                _presenter = workspaceView.Presenter;
            }
        }

        protected virtual void OnUnloaded(object sender, RoutedEventArgs e)
        {
        }

		private void ManageDragEnter(DragEventArgs e)
		{
			_isOverControl = true;

			// Only an IL/ladder controller has its tool reset to selection; other POU controllers
			// are left as they are.
			var ilLadderController = _presenter?.SelectedPouController as IlLadderController;
			if (ilLadderController != null)
			{
				ilLadderController.SelectedTool = ProgramElementTypes.Selection;
			}

			_dragAndDropService.BeginPreviewDropConfiguration(_elementViewModel);
		}

		private void ManageDragLeave(DragEventArgs e)
		{
			_isOverControl = false;
			_dragAndDropService.EndPreviewDropConfiguration(false);
		}


		private void ManageDrop(DragEventArgs e)
		{
			// The preview is ended with apply before the commit. The hover flag is cleared last,
			// so the next drag starts from a fresh enter.
			_dragAndDropService.EndPreviewDropConfiguration(true);
			Guid rungId = FindRungId(_presenter, _elementViewModel?.Entity);
			_dragAndDropService.CommitDropConfiguration(rungId);
			_isOverControl = false;
		}


		/// <summary>
		/// For a LadderEntity, returns the rung whose elements include an entity with the same Id.
		/// For a RungEntity, returns the rung with that Id. In every other case, including a null
		/// presenter, a controller that is not an IlLadderController, null Rungs or no match, it
		/// returns Guid.Empty.
		/// </summary>
		private static Guid FindRungId(ProgramWorkspacePresenter presenter, BaseEntity entity)
		{
			var ilLadderController = presenter?.SelectedPouController as IlLadderController;
			if (ilLadderController?.Rungs != null)
			{
				var ladderEntity = entity as LadderEntity;
				if (ladderEntity != null)
				{
					var rung = ilLadderController.Rungs.Where(
						(rungController) => rungController.LadderElements.Any(
						(e) => e.Entity.Id.Equals(ladderEntity.Id)
						)).FirstOrDefault();
					return rung != null ? rung.Entity.Id : Guid.Empty;
				}
				var rungEntity = entity as Entities.Program.NewProgramModel.Pou.IlLadder.RungEntity;
				if (rungEntity != null)
				{
					var rung = ilLadderController.Rungs.Where(
						(rungController) => rungController.Entity.Id.Equals(rungEntity.Id)).FirstOrDefault();
					return rung != null ? rung.Entity.Id : Guid.Empty;
				}
			}
			return Guid.Empty;
		}
    }

	
}
