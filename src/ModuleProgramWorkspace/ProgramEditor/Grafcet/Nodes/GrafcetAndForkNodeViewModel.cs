/*
 * Keeps the view model of a Grafcet and-fork in step with its model element. When the element's To
 * collection changes, one outgoing link per child is added or removed, and the node is laid out
 * again. When its From property changes, it is laid out again. Layout takes the input column from
 * the upstream transition or or-junction. It spans the node from its leftmost to its rightmost
 * port column and places it one row above its highest downstream step. Grid positions become
 * pixels at 220 per column. The handlers subscribed in the constructor stay attached until
 * UnsubscribeEvent detaches them.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;
using System.Windows;
using System.Collections.Specialized;
using System.ComponentModel;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes
{
    public class GrafcetAndForkNodeViewModel : GrafcetSingleInputMultipleOutput
    {
        #region Properties

        public GrafcetAndFork GrafcetElement
        {
            get { return _grafcetElement as GrafcetAndFork; }
        }

        #endregion

        #region Constructors

        public GrafcetAndForkNodeViewModel(IGrafcetActions actions, GrafcetAndFork grafcetElement)
            : base(grafcetElement, actions, 8)
        {
            // Both subscriptions are removed again in UnsubscribeEvent, so that method must run
            // before the node is dropped or the model keeps calling into it.
            grafcetElement.To.CollectionChanged += OnGrafcetElementToCollectionChanged;
            grafcetElement.PropertyChanged += OnGrafcetElementPropertyChanged;
        }

        #endregion

        #region Events handlers

        private void OnGrafcetElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the upstream element needs a relayout here; changes to To arrive
            // through the collection handler instead.
            if (e.PropertyName == "From")
            {
                OnUpdateLayoutRequested();
            }
        }

        /// <summary>
        /// Handles the CollectionChanged event of the To collection.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        void OnGrafcetElementToCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Add and Remove handle only the first item in NewItems or OldItems, so a multi-item
            // change links or unlinks just one child. Every action, including unhandled ones,
            // still ends in a relayout.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    RemoveAllLinks();
                    break;
                case NotifyCollectionChangedAction.Add:
                    CreateLink(e.NewItems[0] as IGrafcetElement);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveLink(e.OldItems[0] as IGrafcetElement);
                    break;
                default:
                    break;
            }
            OnUpdateLayoutRequested();
        }

        /// <summary>
        /// Removes all links.
        /// </summary>
        private void RemoveAllLinks()
        {
            // Iterates over a ToList copy because each pass removes the port from the collection
            // being walked.
            foreach (GrafcetPortViewModel port in GrafcetOutputPortViewModel.ToList())
            {
                _grafcetActions.RemoveLink(port);
                GrafcetOutputPortViewModel.Remove(port);
            }
        }

        public override void OnUpdateLayoutRequested()
        {
            if (GrafcetInputPortViewModel != null)
            {
                // A transition feeding the fork gives the input port its column directly; any
                // other source is treated as an or-junction.
                if (GrafcetElement.From is GrafcetTransition)
                {
                    GrafcetTransitionNodeViewModel transitionIn = _grafcetActions.FindElementsFrom<GrafcetTransitionNodeViewModel>(this, GrafcetElementType.Transition).FirstOrDefault();

                    if (transitionIn != null)
                    {
                        GrafcetInputPortViewModel.Column = transitionIn.Column;
                    }
                }
                else
                {
                    GrafcetOrJunctionNodeViewModel orJunctionIn = _grafcetActions.FindElementsFrom<GrafcetOrJunctionNodeViewModel>(this, GrafcetElementType.OrJunction).FirstOrDefault();

                    // Centering needs ports on both sides; otherwise the input keeps its current
                    // column.
                    if (orJunctionIn != null
                        && orJunctionIn.GrafcetInputPortViewModel.Any()
                        && orJunctionIn.GrafcetOutputPortViewModel != null
                        && GrafcetOutputPortViewModel.Any())
                    {
                        // Attempt to center between or-junction maximum translation required
                        int orJunctionLeftmost = orJunctionIn.GrafcetInputPortViewModel.Min(p => p.Column);
                        int orJunctionRightmost = orJunctionIn.GrafcetInputPortViewModel.Max(p => p.Column);
                        int outputLeftmost = GrafcetOutputPortViewModel.Min(p => p.Column);
                        int outputRightmost = GrafcetOutputPortViewModel.Max(p => p.Column);

                        int finalMove;

                        // When the junction's inputs lie entirely right of the fork's outputs, the
                        // shared column is the fork's rightmost output. For example, junction
                        // inputs in columns 6 to 8 and outputs in 1 to 3 give 3.
                        if (orJunctionLeftmost >= outputRightmost)
                        {
                            // Constraint: Move and-fork to be rightmost
                            finalMove = outputRightmost;
                        }
                        else if (orJunctionRightmost <= outputLeftmost)
                        {
                            // Constraint: Move and-fork to be leftmost
                            finalMove = outputLeftmost;
                        }
                        else
                        {
                            // Use the average of the common columns
                            List<int> targetColumns = new List<int>();

                            // When the ranges overlap, the middle of their shared columns is used.
                            // For example, outputs 2 to 5 and junction inputs 4 to 7 share 4 and
                            // 5, and integer division gives 9 / 2 = 4.
                            for (int i = outputLeftmost; i <= outputRightmost; i++)
                            {
                                targetColumns.Add(i);
                            }

                            List<int> sourceColumns = new List<int>();

                            for (int i = orJunctionLeftmost; i <= orJunctionRightmost; i++)
                            {
                                sourceColumns.Add(i);
                            }

                            List<int> commonColumns = targetColumns.Intersect(sourceColumns).ToList();

                            finalMove = (int)(commonColumns.Sum() / commonColumns.Count);
                        }

                        if (finalMove != -1)
                        {
                            // We now have a desired translation amount
                            if (orJunctionIn.GrafcetOutputPortViewModel.Column != finalMove)
                            {
                                // The junction is relaid out only when its output column really
                                // changes, which keeps the mutual layout calls between the two
                                // nodes from repeating.
                                orJunctionIn.GrafcetOutputPortViewModel.Column = finalMove;
                                orJunctionIn.OnUpdateLayoutRequested();
                            }

                            GrafcetInputPortViewModel.Column = finalMove;
                        }
                    }
                }
            }

            // The node's horizontal span must cover the input port and every output port, so it
            // starts from the input column and is widened by the outputs.
            int leftmost = GrafcetInputPortViewModel.Column;
            int rightmost = GrafcetInputPortViewModel.Column;

            if (GrafcetOutputPortViewModel.Count > 0)
            {
                leftmost = Math.Min(GrafcetOutputPortViewModel.Min(p => p.Column), GrafcetInputPortViewModel.Column);
                rightmost = Math.Max(GrafcetOutputPortViewModel.Max(p => p.Column), GrafcetInputPortViewModel.Column);
            }

            int desiredRow = 0;
            IList<GrafcetStepNodeViewModel> toSteps = _grafcetActions.FindElementsTo<GrafcetStepNodeViewModel>(this, GrafcetElementType.Step);

            if (toSteps.Count > 0)
            {
                // The fork sits one row above its highest downstream step. With no downstream
                // steps it stays on row 0.
                desiredRow = toSteps.Min(s => s.GrafcetElement.Row) - 1;
            }

            SetPosition(desiredRow, leftmost);

            SetWidth(rightmost - leftmost);

            // Update output ports' horizontal offset
            foreach (GrafcetPortViewModel outPort in GrafcetOutputPortViewModel)
            {
                // Offsets are relative to the node's left edge at 220 per column. For example,
                // with leftmost 2, a port in column 4 sits at 440.
                outPort.HorizontalOffset = (outPort.Column - leftmost) * 220;
            }

            GrafcetInputPortViewModel.HorizontalOffset = (GrafcetInputPortViewModel.Column - leftmost) * 220;

            // Force the group to redraw its input link
            _grafcetActions.ForceRedraw(this);
        }

        /// <summary>
        /// Sets the width of the control given a column index.
        /// </summary>
        /// <param name="columnNumber">The right-most column.</param>
        private void SetWidth(int columnNumber)
        {
            // The argument is the column span, not an index. A span of 3 gives 220 * 3 + 2 = 662.
            Width = 220 * columnNumber + 2;
        }

        private void SetPosition(int row, int column)
        {
            Row = row;
            Column = column;

            // The vertical offset depends on neighbours: 0.75 when fed by an or-junction, 0.25
            // when a child is an or-junction, else 0.5. The From check wins when both apply.
            double offsetCoefficient = 0.5;

            if (GrafcetElement.From != null && GrafcetElement.From.ElementType == GrafcetElementType.OrJunction)
            {
                offsetCoefficient = 0.75;
            }
            else if (GrafcetElement.To.Any(e => e.ElementType == GrafcetElementType.OrJunction))
            {
                offsetCoefficient = 0.25;
            }

            offsetCoefficient = offsetCoefficient + 1;

            // For the default coefficient, 0.5 + 1 = 1.5 gives 100 + 90 = 190 pixels below the
            // row's base.
            double extraHeight = 100d + 60d * offsetCoefficient;

            // Column 2 and row 0 with the default coefficient give a point of (709, 410).
            Location = new Point(
                220 * (column + 1) + 50 - 1,
                220 * (row + 1) + extraHeight
            );
        }

        public override void OnCreateLinksRequested()
        {
            // Creates one link for each current child; the collection handler covers children
            // added later.
            foreach (IGrafcetElement child in GrafcetElement.To)
            {
                CreateLink(child);
            }
        }

        public override GrafcetPortViewModel GetInputPortViewModel(GrafcetNodeViewModel sourceViewModel, int desiredColumn, bool force)
        {
            // The column is assigned before the parent, and layout runs only when a source is
            // given, so a null source merely resets the port without moving the node.
            GrafcetInputPortViewModel.Column = desiredColumn;
            GrafcetInputPortViewModel.ParentElement = sourceViewModel;

            if (sourceViewModel != null)
            {
                OnUpdateLayoutRequested();
            }

            return GrafcetInputPortViewModel;
        }

        public override GrafcetPortViewModel GetOutputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force)
        {
            Northwoods.GoXam.Spot portSpot = Northwoods.GoXam.Spot.None;
            int columnIndex = column;

            // The port is created or updated for this source and column, then given no fixed spot.
            // With a non-null source, the node is laid out and redrawn so the new port shows.
            GrafcetPortViewModel outPort = this.CreateOrUpdatePortColumn(sourceViewModel, columnIndex);
            outPort.Spot = portSpot;

            if (sourceViewModel != null)
            {
                OnUpdateLayoutRequested();
                _grafcetActions.ForceRedraw(this);
            }

            return outPort;
        }

        #endregion

        #region GrafcetSingleInputMultipleOutput Members

        /// <summary>
        /// Left empty because an and-fork keeps no transition column of its own.
        /// </summary>
        protected override void ResetTransitionColumn()
        {
        }

        protected override void UpdateTransitionColumn(PortPriorityEnum priority)
        {
        }

        protected override void ResetPortColumn()
        {
            base.ResetPortColumn();

            // After the base reset, each output that leads to a step is requested again with
            // column -1; outputs to other kinds of element keep their column.
            foreach (GrafcetPortViewModel outPort in GrafcetOutputPortViewModel)
            {
                GrafcetStepNodeViewModel stepVm = outPort.ParentElement as GrafcetStepNodeViewModel;

                if (stepVm != null)
                {
                    GetOutputPortViewModel(outPort.ParentElement, -1, false);
                }
            }
        }

        protected override void UpdatePortColumn(PortPriorityEnum priority)
        {
            List<GrafcetPortViewModel> ports = new List<GrafcetPortViewModel>();

            // NoLoopPort is tested first, so when both flags are set only the forward ports are
            // handled. Forward ports lead to rows below the fork and are ordered top to bottom,
            // then left to right. Ports without a parent are skipped.
            if ((priority & PortPriorityEnum.NoLoopPort) == PortPriorityEnum.NoLoopPort)
            {
                ports.AddRange(
                    GrafcetOutputPortViewModel
                      .Where(p => (p.ParentElement != null) && p.ParentElement.Row > Row)
                      .OrderBy(p => p.ParentElement.Row)
                      .ThenBy(p => p.ParentElement.Column)
                );
            }
            else if ((priority & PortPriorityEnum.LoopPort) == PortPriorityEnum.LoopPort)
            {
                // Loop ports lead to rows at or above the fork and are ordered from the lowest row
                // upward.
                ports.AddRange(
                    GrafcetOutputPortViewModel
                      .Where(p => (p.ParentElement != null) && !(p.ParentElement.Row > Row))
                      .OrderByDescending(p => p.ParentElement.Row)
                      .ThenBy(p => p.ParentElement.Column)
                );
            }

            foreach (var port in ports)
            {
                GrafcetMultipleInputSingleOutput multiPort = port.ParentElement as GrafcetMultipleInputSingleOutput;

                if (multiPort != null)
                {
                    // A multi-input child sets the column: this fork's output moves to the child's
                    // output column, and the child takes this fork as an input at that same
                    // column.
                    GetOutputPortViewModel(port.ParentElement, multiPort.GrafcetOutputPortViewModel.Column, false);
                    multiPort.GetInputPortViewModel(this, multiPort.GrafcetOutputPortViewModel.Column, false);
                }
                else
                {
                    GrafcetStepNodeViewModel stepVm = port.ParentElement as GrafcetStepNodeViewModel;

                    if (stepVm != null)
                    {
                        // A step child keeps its own column, and the output port is aligned to it.
                        GetOutputPortViewModel(port.ParentElement, port.ParentElement.Column, false);
                    }
                }
            }
        }

        #endregion

        #region Unsubscribe Event

        public override void UnsubscribeEvent()
        {
            base.UnsubscribeEvent();
            // Mirrors the constructor's subscriptions after the base class has detached its own.
            GrafcetElement.To.CollectionChanged -= OnGrafcetElementToCollectionChanged;
            GrafcetElement.PropertyChanged -= OnGrafcetElementPropertyChanged;
        }

        #endregion
    }
}
