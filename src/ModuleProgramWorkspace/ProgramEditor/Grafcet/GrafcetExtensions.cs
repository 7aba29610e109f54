/*
 * Extension helpers for the GoXam-based Grafcet editor cover node selection, choosing the column
 * of the port that joins a node to a linked element, and spotting link routes that cross a node's
 * cell. Port placement finds or creates the port in the node's input or output collection and
 * then, if the desired column is taken, searches outward for a free one. Link checks turn a
 * row/column cell into a pixel rectangle and test it against the route's points, and
 * InvalidateLinks makes each chosen route recompute.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using Nodes;
	using Port;
	using System.Collections.ObjectModel;
	using Northwoods.GoXam;

	public static class GrafcetExtensions
	{
		public static void UnselectAll(this Diagram diagram)
		{
			diagram.SelectedParts.Clear();
		}

		public static void SelectElement(this Diagram diagram, GrafcetNodeViewModel elementViewModel)
		{
			if (elementViewModel != null)
			{
				// Nodes are matched by reference against the data object they are bound to.
				Node node = diagram.Nodes.FirstOrDefault(n => n.Data == elementViewModel);
				diagram.SelectedParts.Add(node);
			}
		}

		public static GrafcetPortViewModel CreateOrUpdatePortColumn(this IGrafcetMultipleInputPort source, GrafcetNodeViewModel linkedElement, int desiredColumn)
		{
			ObservableCollection<GrafcetPortViewModel> ports = source.GrafcetInputPortViewModel;
			// The port interface must be implemented by a GrafcetNodeViewModel, or this cast
			// throws InvalidCastException.
			return CreateOrUpdatePortColumn((GrafcetNodeViewModel)source, linkedElement, desiredColumn, ports);
		}

		public static GrafcetPortViewModel CreateOrUpdatePortColumn(this IGrafcetMultipleOutputPort source, GrafcetNodeViewModel linkedElement, int desiredColumn)
		{
			ObservableCollection<GrafcetPortViewModel> ports = source.GrafcetOutputPortViewModel;
			return CreateOrUpdatePortColumn((GrafcetNodeViewModel)source, linkedElement, desiredColumn, ports);
		}

		private static GrafcetPortViewModel CreateOrUpdatePortColumn(GrafcetNodeViewModel source, GrafcetNodeViewModel linkedElement, int desiredColumn, ObservableCollection<GrafcetPortViewModel> ports)
		{
			// SingleOrDefault relies on at most one port per linked element in this collection,
			// and it throws if two exist.
			GrafcetPortViewModel port = ports.SingleOrDefault(p => p.ParentElement == linkedElement);
			// Create the port if it's a new link
			if (port == null)
			{
				port = new GrafcetPortViewModel(source, desiredColumn, linkedElement);
				// Add it to the ports list i.e. add the link to the node
				ports.Add(port);
			}

			int newColumn = desiredColumn;
			// These four source/target pairings with their row orderings are stored as
			// IsUsedForLoop, and ports with that flag are left out of every overlap test below.
			bool isOrForkToTransition = source is GrafcetOrForkNodeViewModel && linkedElement is GrafcetTransitionNodeViewModel && source.Row > linkedElement.Row;
			bool isOrJunctionToTransition = source is GrafcetOrJunctionNodeViewModel && linkedElement is GrafcetTransitionNodeViewModel && source.Row < linkedElement.Row;
			bool isAndForkToStep = source is GrafcetAndForkNodeViewModel && linkedElement is GrafcetStepNodeViewModel && source.Row >= linkedElement.Row;
			bool isAndJunctionToStep = source is GrafcetAndJunctionNodeViewModel && linkedElement is GrafcetStepNodeViewModel && source.Row < linkedElement.Row;
			bool mustManageXAxis = isOrForkToTransition || isOrJunctionToTransition || isAndForkToStep || isAndJunctionToStep;
			// A desired column of -1 skips the search, so the port keeps -1.
			if (desiredColumn != -1)
			{
				// Search direction depends on the position of the linked element
				bool isLeftDirection = desiredColumn <= linkedElement.Column;
				// There is an overlap when another non-loop port already sits in the desired
				// column.
				bool checkOverlapCondition = !mustManageXAxis && ports.Any(p => p.Column == desiredColumn && port.Equals(p) == false && !p.IsUsedForLoop);
				// For an AND fork, the search runs unless there is exactly one non-loop port, it
				// is in the same column as the fork's input port, and that column equals the
				// desired one.
				bool checkOverlapConditionOfAndFork = isAndForkToStep && (ports.Count(p => !p.IsUsedForLoop) != 1 || ports.First(p => !p.IsUsedForLoop).Column != ((GrafcetAndForkNodeViewModel)source).GrafcetInputPortViewModel.Column || ((GrafcetAndForkNodeViewModel)source).GrafcetInputPortViewModel.Column != desiredColumn);
				if (isAndJunctionToStep)
				{
					checkOverlapConditionOfAndFork = ports.Count(p => !p.IsUsedForLoop) != 1 || ports.First(p => !p.IsUsedForLoop).Column != ((GrafcetAndJunctionNodeViewModel)source).GrafcetOutputPortViewModel.Column || ((GrafcetAndJunctionNodeViewModel)source).GrafcetOutputPortViewModel.Column != desiredColumn;
				}

				bool calculateNewColumn = checkOverlapCondition || checkOverlapConditionOfAndFork;
				if (calculateNewColumn)
				{
					bool newColumnChoosen = false;
					// For example, with desiredColumn 5 and a linked column of 7, the tries are 4
					// then 6, then 3 then 7. With a linked column of 3, direction goes -1, -2, so
					// the tries are 6 then 4, then 7 then 3.
					int direction = isLeftDirection ? 1 : -1;
					while (!newColumnChoosen)
					{
						int newLeftColumn = desiredColumn - direction;
						int newRightColumn = desiredColumn + direction;
						// If left column is not available
						if (newLeftColumn < 0 || ports.Any(p => p.Column == newLeftColumn && port.Equals(p) == false && !p.IsUsedForLoop))
						{
							// If right column is available
							if (newRightColumn < 32 && ports.Any(p => p.Column == newRightColumn && port.Equals(p) == false && !p.IsUsedForLoop) == false)
							{
								// Stop loop
								newColumnChoosen = true;
								newColumn = newRightColumn;
							}
						}
						else
						{
							// Stop loop
							newColumnChoosen = true;
							newColumn = newLeftColumn;
						}

						direction = isLeftDirection ? direction + 1 : direction - 1;
					}
				}
			}

			// Update the port column
			port.Column = newColumn;
			// The flag is rewritten on every call, so a port can change between loop and normal
			// use.
			port.IsUsedForLoop = mustManageXAxis;

			return port;
		}

		/// <summary>
		/// The cell is mapped to pixels at 220 per step with a one-cell offset, so row 0, column 1
		/// gives a rectangle at (440, 220) sized by the node's Width and Height.
		/// </summary>
		public static bool MustInvalidateLink(this Northwoods.GoXam.Link link, GrafcetNodeViewModel grafcetNodeViewModel, int row, int column, bool hasNodeMoved)
		{
			// Calculate the rectangle of the moved element
			Rectangle nodeRectangle = new Rectangle((column + 1) * 220, (row + 1) * 220, grafcetNodeViewModel.Width, grafcetNodeViewModel.Height);

			// Exists points on this link
			if (link.Route.Points.Any())
			{
				// A moved node is tested against the whole route's bounding box, while a node that
				// stayed put is tested against each segment.
				if (hasNodeMoved)
				{
					// We calculate the bounding rectangle of all the points of the link
					double linkX = link.Route.Points.Min(p => p.X);
					double linkY = link.Route.Points.Min(p => p.Y);
					double linkWidth = link.Route.Points.Max(p => p.X) - linkX;
					double linkHeight = link.Route.Points.Max(p => p.Y) - linkY;

					// We just need to check if the rectanges intersect each other
					return AreRectanglesIntersect(nodeRectangle, new Rectangle((int)linkX, (int)linkY, (int)linkWidth, (int)linkHeight));
				}
				else
				{
					// The node has not moved, check for all lines
					for (int index = 0; index < link.Route.PointsCount - 1; index++)
					{
						// Get point 1
						System.Windows.Point sourcePoint = link.Route.Points[index];

						// Get point 2
						System.Windows.Point destinationPoint = link.Route.Points[index + 1];

						// Consecutive point pairs form the segments, and the first hit returns
						// true.
						if (LineIntersectsRect(sourcePoint, destinationPoint, nodeRectangle))
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		public static bool MustInvalidateLink(this Northwoods.GoXam.Link link, GrafcetNodeViewModel grafcetNodeViewModel, bool hasNodeMoved)
		{
			return MustInvalidateLink(link, grafcetNodeViewModel, grafcetNodeViewModel.Row, grafcetNodeViewModel.Column, hasNodeMoved);
		}

		public static bool LineIntersectsRect(System.Windows.Point p1, System.Windows.Point p2, Rectangle r)
		{
			// Coordinates are truncated to int before comparing, and straight segments get a
			// thickness of 1 so the rectangle tests see a non-empty area.
			if ((int)p1.X == (int)p2.X)
			{
				// Line is vertical
				return AreRectanglesIntersect(r, new Rectangle((int)p1.X, (int)Math.Min(p1.Y, p2.Y), 1, Math.Abs((int)p1.Y - (int)p2.Y)));
			}
			else if ((int)p1.Y == (int)p2.Y)
			{
				// Line is horizontal
				return AreRectanglesIntersect(r, new Rectangle((int)Math.Min(p1.X, p2.X), (int)p1.Y, (int)Math.Abs(p1.X - p2.X), 1));
			}
			else
			{
				// Line is neither vertical nor horizontal, check its bounding rectangle
				return AreRectanglesIntersect(r, new Rectangle((int)Math.Min(p1.X, p2.X), (int)Math.Min(p1.Y, p2.Y), Math.Abs((int)p1.X - (int)p2.X), Math.Abs((int)p1.Y - (int)p2.Y)));
			}
		}

		private static bool AreRectanglesIntersect(Rectangle r1, Rectangle r2)
		{
			// Containment in either direction is accepted along with a plain overlap.
			return r1.IntersectsWith(r2) || r1.Contains(r2) || r2.Contains(r1);
		}

		public static void InvalidateLinks(IEnumerable<Northwoods.GoXam.Link> links)
		{
			foreach (Northwoods.GoXam.Link linkModel in links)
			{
				// Each route is only marked for recomputation, and GoXam then redoes its path.
				linkModel.Route.InvalidateRoute();
			}
		}
	}
}
