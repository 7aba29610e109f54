/*
 * Lets the user drag Grafcet step nodes to new grid cells, but only while the application context
 * allows configuration editing and at least one selected node holds a step. During a drag, links
 * attached to the selected nodes are switched to straight, plain routing and flagged as moving.
 * When the tool stops, they go back to curved, node-avoiding routing. On drop, each selected
 * step's new row and column are computed from its location, and the steps whose cell changed are
 * sent to the controller in one batch before their view models are refreshed.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Practices.ServiceLocation;
using Northwoods.GoXam;
using Northwoods.GoXam.Tool;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Link;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;
using GrafcetElementType = JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet.GrafcetElementType;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Tools
{
	/// <summary>
	///     The dragging tool for the <see cref="GrafcetElementType.Step" />.
	/// </summary>
	public class GrafcetDraggingTool : DraggingTool
	{
		/// <summary>
		/// Holds the links connected to the selected nodes. It is filled during dragging and
		/// emptied in DoStop, so an empty list means the links have not yet been put into moving
		/// mode.
		/// </summary>
		private readonly List<Northwoods.GoXam.Link> _movingLinks;

		/// <summary>
		///     Initializes a new instance of the <see cref="GrafcetDraggingTool" /> class.
		/// </summary>
		public GrafcetDraggingTool()
		{
			_movingLinks = new List<Northwoods.GoXam.Link>();
		}

		/// <summary>
		///     Called when the previous tool deactivates, if this tool is active.
		/// </summary>
		public override void DoDeactivate()
		{
		}

		protected override bool MayCopy()
		{
			// Copying by drag is disabled, so a drag always moves the selection.
			return false;
		}

		public override bool CanStart()
		{
			GrafcetPresenter presenter = (GrafcetPresenter)DataContext;

			if (base.CanStart() && presenter.GrafcetController.ApplicationContext.CanEditConfiguration)
			{
				// One selected step node is enough to start, and any other selected nodes are
				// dragged along with it.
				return Diagram.SelectedParts.OfType<Node>().Any(e => e.Data is GrafcetStepNodeViewModel);
			}

			return false;
		}

		protected override void DragOver(Point pt, bool moving, bool copying)
		{
			base.DragOver(pt, moving, copying);

			Diagram.Panel.DoAutoScroll(pt);

			// The list is cleared only in DoStop, so links are switched once per drag unless the
			// selected nodes have no links at all.
			if (_movingLinks.Count == 0)
			{
				List<Node> selectedNodes = Diagram.SelectedParts.OfType<Node>().ToList();

				foreach (Node selectedNode in selectedNodes)
				{
					// A link joining two selected nodes is added once per node, so DoStop simply
					// restores it twice.
					_movingLinks.AddRange(selectedNode.LinksConnected);

					foreach (Northwoods.GoXam.Link link in selectedNode.LinksConnected)
					{
						link.Route.Routing = LinkRouting.Normal;
						link.Route.Curve = LinkCurve.None;
						((GrafcetLinkViewModel)link.Data).IsMoving = true;
					}
				}
			}
		}

		public override void DoStop()
		{
			base.DoStop();
			Diagram.Panel.StopAutoScroll();

			//remove links in "moving" mode
			foreach (Northwoods.GoXam.Link link in _movingLinks.Where(l => l.Data != null))
			{
				// Links with null Data are skipped because the cast to GrafcetLinkViewModel below
				// needs a data object.
				link.Route.Routing = LinkRouting.AvoidsNodes;
				link.Route.Curve = LinkCurve.Bezier;
				((GrafcetLinkViewModel)link.Data).IsMoving = false;
			}

			_movingLinks.Clear();
		}

		protected override void DropOnto(Point position)
		{
			List<Node> selectedNodes = Diagram.SelectedParts.OfType<Node>().ToList();
			if (selectedNodes.Count > 0)
			{
				GrafcetPresenter presenter = (GrafcetPresenter)DataContext;

				// With several nodes, they are sorted so the node leading in the drag direction
				// comes first. For example, a drag from row 5 to row 3 sets lessRow and orders the
				// nodes top to bottom by Y. If the start and drop cells are the same, the order is
				// left unchanged.
				if (selectedNodes.Count > 1)
				{
					//sort the list from left-to-right | right-to-left | top-to-bottom | bottom-to-top
					int sOriginColumn = GrafcetHelper.GetGrafcetColumn(StartPoint);
					int sOriginRow = GrafcetHelper.GetGrafcetRow(StartPoint);
					int sDestColumn = GrafcetHelper.GetGrafcetColumn(position);
					int sDestRow = GrafcetHelper.GetGrafcetRow(position);

					bool lessColumn = sOriginColumn > sDestColumn;
					bool greaterColumn = sOriginColumn < sDestColumn;
					bool lessRow = sOriginRow > sDestRow;
					bool greaterRow = sOriginRow < sDestRow;

					// A row change takes precedence, so a diagonal drag is ordered by Y only.
					if (lessRow || greaterRow)
					{
						//(vertical dominance) determine the amount of node to shift
						selectedNodes = lessRow ? selectedNodes.OrderBy(e => e.Location.Y).ToList() : selectedNodes.OrderByDescending(e => e.Location.Y).ToList();
					}
					else if (lessColumn || greaterColumn)
					{
						//(horizontal dominance)  determine the amount of node to shift
						selectedNodes = lessColumn ? selectedNodes.OrderBy(e => e.Location.X).ToList() : selectedNodes.OrderByDescending(e => e.Location.X).ToList();
					}
				}

				List<GrafcetNodeViewModel> viewModelsToRefresh = new List<GrafcetNodeViewModel>();
				List<IGrafcetElement> elements = new List<IGrafcetElement>();
				List<System.Drawing.Point> destinations = new List<System.Drawing.Point>();

				foreach (Node node in selectedNodes)
				{
					//ensure the user has nudged the element.
					int pDestinationColumn = GrafcetHelper.GetGrafcetColumn(node.Location);
					int pDestinationRow = GrafcetHelper.GetGrafcetRow(node.Location);

					GrafcetNodeViewModel nodeViewModel = (GrafcetNodeViewModel)node.Data;
					GrafcetNodeStep grafcetStep = nodeViewModel.GrafcetElement as GrafcetNodeStep;
					if (grafcetStep != null)
					{
						// Only steps whose cell changed are collected. A drop on the same cell
						// only asks the view model for a layout update.
						if (grafcetStep.Row != pDestinationRow || grafcetStep.Column != pDestinationColumn)
						{
							elements.Add(grafcetStep);
							// The point carries the row as X and the column as Y, and destinations
							// stays index-aligned with elements.
							destinations.Add(new System.Drawing.Point(pDestinationRow, pDestinationColumn));
							viewModelsToRefresh.Add(nodeViewModel);
						}
						else //Drop on same location - ForceUpdateLayout on grafcetElement
						{
							nodeViewModel.OnUpdateLayoutRequested();
						}
					}
				}

				//move step and transition one by one...
				if (elements.Count > 0)
				{
					// Only GrafcetNodeStep instances are collected above, so a non-empty list goes
					// to MoveSteps as one batch, in the same order as destinations.
					if (elements.Any(e => e is GrafcetNodeStep))
					{
						presenter.GrafcetController.MoveSteps(elements.Cast<GrafcetNodeStep>().ToList(), destinations);
					}
					else if (elements.Any(e => e is GrafcetTransition))
					{
						presenter.GrafcetController.MoveTransitions(elements.Cast<GrafcetTransition>().ToList(), destinations);
					}

					// Each moved view model is refreshed through the presenter and then asked to
					// update its layout, and this happens only after the controller has applied
					// the moves.
					foreach (GrafcetNodeViewModel grafcetNodeViewModel in viewModelsToRefresh)
					{
						presenter.RequestUpdate(grafcetNodeViewModel);
						grafcetNodeViewModel.OnUpdateLayoutRequested();
					}
				}
			}
		}
	}

}
