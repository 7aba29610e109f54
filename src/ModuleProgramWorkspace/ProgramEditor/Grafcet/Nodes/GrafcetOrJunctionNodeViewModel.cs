/*
 * Keeps the on-screen node for an OR junction in a Grafcet diagram in step with its model element,
 * where several incoming branches merge into one outgoing link. The constructor subscribes to the
 * element's property and From-collection changes; each change can rebuild the outgoing link and
 * always ends in OnUpdateLayoutRequested. That method places every port in a grid column, then
 * derives the node's row, width, location and port offsets from those columns, using 220 units per
 * column. Neighbouring view models are reached only through the shared IGrafcetActions object.
 * Their GetInputPortViewModel and GetOutputPortViewModel calls and this class's own can call into
 * each other, so a change to one port's column can set off layout passes on linked nodes.
 * UnsubscribeEvent undoes the constructor's subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using Northwoods.GoXam;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes
{
   public class GrafcetOrJunctionNodeViewModel :GrafcetMultipleInputSingleOutput
    {
        /// <summary>
        /// Typed view of the base class's element field, cast on every read; the constructor hands
        /// the base a GrafcetOrJunction.
        /// </summary>
        public GrafcetOrJunction GrafcetElement
        {
            get
            {
                return (GrafcetOrJunction)_grafcetElement;
            }
        }

        public GrafcetOrJunctionNodeViewModel(IGrafcetActions actions, GrafcetOrJunction grafcetElement)
            : base(grafcetElement, actions, 4)
        {
            // Both handlers stay attached until UnsubscribeEvent removes them; while attached, the
            // element's events keep this view model reachable.
            grafcetElement.PropertyChanged += OnGrafcetElementPropertyChanged;
            grafcetElement.From.CollectionChanged += OnGrafcetElementFromCollectionChanged;
        }

        private void OnGrafcetElementFromCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only removals and resets change the ports here; added, replaced or moved
            // predecessors get no port of their own at this point, but every change still falls
            // through to the layout pass below.
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    // Only the first removed item is passed to RemovePort, so a single Remove
                    // notification that carries several items drops just one port.
                    RemovePort(e.OldItems[0] as IGrafcetElement);
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Move:
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    RemoveAllInputPorts();
                    break;
                default:
                    break;
            }
            OnUpdateLayoutRequested();
        }

        private void OnGrafcetElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("To"))
            {
                // The old outgoing link is always removed first, so setting To to null leaves the
                // output port with no link.
                _grafcetActions.RemoveLink(GrafcetOutputPortViewModel);
                //create the links of the element
                if (GrafcetElement.To != null)
                {
                    CreateLink();
                }
                OnUpdateLayoutRequested();
            }
        }

        private void CreateLink()
        {
            // The target view model picks or creates the input port, starting from this node's
            // current output column. The output column is then set to the column that port
            // actually took, so both ends of the new link share a column before AddLink runs.
            GrafcetPortViewModel inputPort = _grafcetActions.GetViewModel(GrafcetElement.To).GetInputPortViewModel(this, GrafcetOutputPortViewModel.Column, false);
            GrafcetOutputPortViewModel.Column = inputPort.Column;
            _grafcetActions.AddLink(GrafcetOutputPortViewModel, inputPort);
        }

        public override void OnUpdateLayoutRequested()
        {
            // Chooses the output column. If the successor is a step, the output lines up with the
            // first step found downstream. Otherwise it is lined up with a downstream AND fork, if
            // there is one.
            if (GrafcetElement.To is GrafcetNodeStep)
            {
                var step = _grafcetActions.FindElementsTo<GrafcetStepNodeViewModel>(this, GrafcetElementType.Step).FirstOrDefault();
                if (step != null)
                {
                    GrafcetOutputPortViewModel.Column = step.Column;
                }
            }
            else
            {
                var fork = _grafcetActions.FindElementsTo<GrafcetAndForkNodeViewModel>(this, GrafcetElementType.AndFork).FirstOrDefault();
                // Each of the fork's output columns and each of this node's input columns is
                // needed here, because the chosen column comes from comparing the two spans.
                if (fork != null
                    && fork.GrafcetOutputPortViewModel.Any()
                    && fork.GrafcetInputPortViewModel != null
                    && GrafcetInputPortViewModel.Any())
                {
                    // Here we are trying to build a basis to optimize the "OrBranch" path
                    int minSourceColumn = fork.GrafcetOutputPortViewModel.Min(p => p.Column);
                    int maxSourceColumn = fork.GrafcetOutputPortViewModel.Max(p => p.Column);
                    int minTargetColumn = GrafcetInputPortViewModel.Min(p => p.Column);
                    int maxTargetColumn = GrafcetInputPortViewModel.Max(p => p.Column);

                    int column;
                    // Disjoint spans take the nearest edge of the input span. Example: fork
                    // outputs in columns 0 to 2 and inputs in columns 3 to 5 give column 3; inputs
                    // in 0 to 1 with fork outputs in 2 to 4 give column 1.
                    if (minTargetColumn >= maxSourceColumn)
                    {
                        column = minTargetColumn;
                    }
                    else
                    {
                        if (maxTargetColumn <= minSourceColumn)
                        {
                            column = maxTargetColumn;
                        }
                        else
                        {
                            // Reaching this branch means the spans overlap, so the intersection
                            // below is never empty and the division cannot be by zero.
                            List<int> sourceColumn = new List<int>();
                            for (int i = minSourceColumn; i <= maxSourceColumn; i++)
                            {
                                sourceColumn.Add(i);
                            }
                            List<int> targetColumn = new List<int>();
                            for (int i = minTargetColumn; i <= maxTargetColumn; i++)
                            {
                                targetColumn.Add(i);
                            }
                            //calculate mean from intersection
                            var intersect = sourceColumn.Intersect(targetColumn).ToList();
                            // Integer mean of the shared columns, rounded down. Example: fork
                            // outputs 1 to 4 and inputs 3 to 6 share {3, 4}, and 7 / 2 gives
                            // column 3.
                            column = (int)intersect.Sum() / intersect.Count;
                        }
                    }

                    //update element
                    if (column != -1)
                    {
                        // The fork is only asked to lay itself out again when its input column
                        // really changes, which keeps repeated passes between the two nodes from
                        // going on when nothing moved.
                        if (fork.GrafcetInputPortViewModel.Column != column)
                        {
                            fork.GrafcetInputPortViewModel.Column = column;
                            fork.OnUpdateLayoutRequested();
                        }
                        GrafcetOutputPortViewModel.Column = column;
                    }
                }
            }

            // The node spans from the leftmost to the rightmost column among all its input ports
            // and the output port. Its row is one above the highest downstream step, or row 0 when
            // no step is found.
            var listStep = _grafcetActions.FindElementsTo<GrafcetStepNodeViewModel>(this, GrafcetElementType.Step);
            int min = GrafcetOutputPortViewModel.Column;
            int max = GrafcetOutputPortViewModel.Column;
            if (GrafcetInputPortViewModel.Count > 0)
            {
                min = Math.Min(GrafcetInputPortViewModel.Min(p => p.Column), GrafcetOutputPortViewModel.Column);
                max = Math.Max(GrafcetInputPortViewModel.Max(p => p.Column), GrafcetOutputPortViewModel.Column);
            }

            int minRow = 0;
            if (listStep.Count > 0)
            {
                minRow = listStep.Min(s => s.GrafcetElement.Row) - 1;
            }

            SetPosition(minRow, min);
            // Example: ports in columns 1, 3 and 2 give min 1, max 3, and a width of 220 * 2 + 2 =
            // 442.
            SetWidth(max - min);

            foreach (var port in GrafcetInputPortViewModel)
            {
                // Port offsets are measured from the node's left column. Example: a port in column
                // 3 on a node whose min is 1 sits 440 units in.
                port.HorizontalOffset = (port.Column - min) * 220;
            }
            GrafcetOutputPortViewModel.HorizontalOffset = (GrafcetOutputPortViewModel.Column - min) * 220;
            //repaint viewmodel
            _grafcetActions.ForceRedraw(this);
        }

        /// <summary>
        /// Takes a column span rather than a count of columns, so one column (span 0) gives a width
        /// of 2.
        /// </summary>
        private void SetWidth(int columnNumber)
        {
            Width = 220 * columnNumber + 2;
        }

        /// <summary>
        /// The vertical offset depends on neighbouring OR forks. The factor is 0.75 when the
        /// successor is an OR fork, 0.25 when any predecessor is one, and 0.5 otherwise; the
        /// successor check wins when both apply. The factor is raised by 1 before use. Example: row
        /// 2, column 1, factor 0.5 gives offset 100 + 60 * 1.5 = 190 and Location (489, 850).
        /// </summary>
        private void SetPosition(int row, int column)
        {
            Row = row;
            Column = column;

            double layoutCoef = 0.5;
            if (GrafcetElement.To != null && GrafcetElement.To.ElementType == GrafcetElementType.OrFork)
            {
                layoutCoef = 0.75;
            }
            else if (GrafcetElement.From.Any(e => e.ElementType == GrafcetElementType.OrFork))
            {
                layoutCoef = 0.25;
            }

            layoutCoef += 1;
            double offset = 100 + 60 * layoutCoef;
            Location = new Point(220 * (column + 1) + 50 - 1, 220 * (row + 1) + offset);
        }

        /// <summary>
        /// Only the outgoing link is built here; incoming links come from the source nodes asking
        /// for input ports.
        /// </summary>
        public override void OnCreateLinksRequested()
        {
            if (GrafcetElement.To != null)
            {
                CreateLink();
            }
        }

        /// <summary>
        /// Returns the input port that serves sourceViewModel. Port placement is worked out only
        /// for a source lying in a lower row (a larger Row value) than this node; in every other
        /// case the requested column is passed through as it is, with no side spot.
        /// </summary>
        public override GrafcetPortViewModel GetInputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force)
        {
            int insertionColumn = column;
            bool isPortAdditionAllowed = false;
            Spot portSide = Spot.None;
            // A null source also skips this block and, further on, skips the layout pass.
            if (sourceViewModel != null && sourceViewModel.Row > Row)
            {
                isPortAdditionAllowed = true;
                if (column != -1)
                {
                    if (GrafcetInputPortViewModel.Any())
                    {
                        // The span is taken from the other non-loop input ports plus the output
                        // port, leaving out the source's own existing port. A column inside that
                        // span is kept and marked LeftSide. A column left of it is clamped to min
                        // (LeftSide), and one right of it to max (RightSide). Example: span 2 to 4
                        // with column 6 gives column 4 on the right side.
                        List<GrafcetPortViewModel> ports = GrafcetInputPortViewModel.Where(p => p.ParentElement != null
                                                                                            && p.ParentElement != sourceViewModel
                                                                                            && !p.IsUsedForLoop).ToList();
                        ports.Add(GrafcetOutputPortViewModel);
                        int min = ports.Min(i => i.Column);
                        int max = ports.Max(i => i.Column);

                        if ((column >= min) && (column <= max))
                        {
                            insertionColumn = column;
                            portSide = Spot.LeftSide;
                        }
                        else if (column < min)
                        {
                            insertionColumn = min;
                            portSide = Spot.LeftSide;
                        }
                        else
                        {
                            insertionColumn = max;
                            portSide = Spot.RightSide;
                        }
                    }
                    else
                    {
                        // le new element entree -> le port de sortie au bon endroit 
                        insertionColumn = GrafcetOutputPortViewModel.Column; 
                    }
                }
                else
                {
                    // -1 passes on a request that gave no column.
                    insertionColumn = -1;
                }
            }

            var inputPort = this.CreateOrUpdatePortColumn(sourceViewModel, insertionColumn);
            inputPort.Spot = portSide;

            //then update OrJunction output
            if (sourceViewModel is IGrafcetMultipleOutputPort)
            {
                //The GrafcetMultipleInputSingleOutput class is abstract, the actual Column used is from the child class
                sourceViewModel.GetOutputPortViewModel(this, GrafcetOutputPortViewModel.Column, false);
                //then a second GI is required to update the column
                this.CreateOrUpdatePortColumn(sourceViewModel, insertionColumn);
            }

            // When no placement was worked out, every loop-flagged input port is asked for again:
            // at the port's own column when its parent links internally, else at the parent node's
            // column. This can recurse into this method.
            if (!isPortAdditionAllowed)
            {
                var modulePorts = GrafcetInputPortViewModel.Where(p => p.ParentElement != null && p.IsUsedForLoop);
                foreach (var port in modulePorts)
                {
                    GrafcetNodeWithInternalLinkViewModel parent = port.ParentElement as GrafcetNodeWithInternalLinkViewModel;
                    if (parent != null)
                    {
                        GetInputPortViewModel(port.ParentElement, port.Column, false);
                    }
                    else
                    {
                        GetInputPortViewModel(port.ParentElement, port.ParentElement.Column, false);
                    }
                }
            }

            if (sourceViewModel != null)
            {
                OnUpdateLayoutRequested();
            }

            return inputPort;
        }

        /// <summary>
        /// Takes the requested column and parent outright, whatever the input ports hold.
        /// </summary>
        public override GrafcetPortViewModel GetOutputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force)
        {
            GrafcetOutputPortViewModel.Column = column;
            GrafcetOutputPortViewModel.ParentElement = sourceViewModel;

            //if all input ports are in different column than the new output port column, we simply upadte the output port
            if (GrafcetInputPortViewModel.All(p => p.Column != GrafcetOutputPortViewModel.Column))
            {
                GrafcetPortViewModel sourcePort = GrafcetInputPortViewModel.FirstOrDefault(p => p.ParentElement is IGrafcetMultipleOutputPort);
                if (sourcePort != null)
                {
                    GrafcetPortViewModel inputPort = sourcePort.ParentElement.GetOutputPortViewModel(this, GrafcetOutputPortViewModel.Column, false);
                    sourcePort.Column = inputPort.Column;
                    sourcePort.ParentElement = inputPort.NodeElement;
                }
            }

            if (sourceViewModel != null)
            {
                OnUpdateLayoutRequested();
            }
            return GrafcetOutputPortViewModel;
        }

        /// <summary>
        /// Each transition feeding this node gets its element column reset to the output column of
        /// the node before it, if that node is a multiple-input single-output type; otherwise the
        /// column becomes -1 to mark it unset.
        /// </summary>
        protected override void ResetTransitionColumn()
        {
            foreach (var port in GrafcetInputPortViewModel)
            {
                GrafcetTransitionNodeViewModel transitionNode = port.ParentElement as GrafcetTransitionNodeViewModel;
                if (transitionNode != null)
                {
                    GrafcetMultipleInputSingleOutput previousNode = _grafcetActions.GetViewModel(transitionNode.GrafcetElement.From) as GrafcetMultipleInputSingleOutput;
                    transitionNode.GrafcetElement.Column = previousNode != null
                                                               ? previousNode.GrafcetOutputPortViewModel.Column
                                                               : -1;
                }
            }
        }

        /// <summary>
        /// Picks the ports to process from the priority flags. NoLoopPort takes sources at or above
        /// this row, nearest first (row descending) and then left to right. LoopPort takes sources
        /// below, nearest first. If both flags are set, NoLoopPort wins, and with neither set the
        /// list stays empty.
        /// </summary>
        protected override void UpdateTransitionColumn(PortPriorityEnum priority)
        {
            List<GrafcetPortViewModel> ports = new List<GrafcetPortViewModel>();
            if ((priority & PortPriorityEnum.NoLoopPort) == PortPriorityEnum.NoLoopPort)
            {
                ports.AddRange(GrafcetInputPortViewModel.Where(p => p.ParentElement != null && p.ParentElement.Row <= Row)
                                                        .OrderByDescending(p => p.ParentElement.Row)
                                                        .ThenBy(p => p.ParentElement.Column));
            }
            else if ((priority & PortPriorityEnum.LoopPort) == PortPriorityEnum.LoopPort)
            {
                ports.AddRange(GrafcetInputPortViewModel.Where(p => p.ParentElement != null && p.ParentElement.Row > Row)
                                                    .OrderBy(p => p.ParentElement.Row)
                                                    .ThenBy(p => p.ParentElement.Column));
            }

            // StepAlignment moves each transition that a step feeds directly into the column of
            // the first step found upstream of it. Fork sources are skipped, and StepAlignment
            // takes priority over MultiPortAlignment.
            if ((priority & PortPriorityEnum.StepAlignment) == PortPriorityEnum.StepAlignment)
            {
                foreach (var port in ports)
                {
                    if (!(port.ParentElement is GrafcetSingleInputMultipleOutput))
                    {
                        GrafcetTransitionNodeViewModel transition = port.ParentElement as GrafcetTransitionNodeViewModel;
                        if (transition != null)
                        {
                            GrafcetStepNodeViewModel step = _grafcetActions.FindElementsFrom<GrafcetStepNodeViewModel>(transition, GrafcetElementType.Step).FirstOrDefault();
                            if (step != null && transition.GrafcetElement.From is GrafcetNodeStep)
                            {
                                _grafcetActions.UpdateTransitionLocation(transition.GrafcetElement, transition.GrafcetElement.Row, step.GrafcetElement.Column);
                            }
                        }
                    }
                }
            }
            else if ((priority & PortPriorityEnum.MultiPortAlignment) == PortPriorityEnum.MultiPortAlignment)
            {
                foreach (var port in ports)
                {
                    if (!(port.ParentElement is GrafcetSingleInputMultipleOutput))
                    {
                        GrafcetTransitionNodeViewModel transition = port.ParentElement as GrafcetTransitionNodeViewModel;
                        if (transition != null)
                        {
                            GrafcetStepNodeViewModel step = _grafcetActions.FindElementsFrom<GrafcetStepNodeViewModel>(transition, GrafcetElementType.Step).FirstOrDefault();
                            // Applies only to transitions that follow a non-step element, such as
                            // a junction or fork, even though a step exists further upstream.
                            if (step != null
                                && !(transition.GrafcetElement.From is GrafcetNodeStep))
                            {
                                // Make sure the previous element is in the same column than the transition
                                GrafcetNodeViewModel previousElement = _grafcetActions.GetViewModel(transition.GrafcetElement.From);
                                if (previousElement != null)
                                {
                                    GrafcetOrForkNodeViewModel orFork = previousElement as GrafcetOrForkNodeViewModel;
                                    if (orFork != null)
                                    {
                                        // A transition after an OR fork is moved into this
                                        // junction's output column. One after an AND junction is
                                        // moved into that junction's output column.
                                        _grafcetActions.UpdateTransitionLocation(transition.GrafcetElement, transition.GrafcetElement.Row, GrafcetOutputPortViewModel.Column);
                                    }
                                    GrafcetAndJunctionNodeViewModel andJunction = previousElement as GrafcetAndJunctionNodeViewModel;
                                    if (andJunction != null)
                                    {
                                        _grafcetActions.UpdateTransitionLocation(transition.GrafcetElement, transition.GrafcetElement.Row, andJunction.GrafcetOutputPortViewModel.Column);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After the base reset, each transition-fed input port is asked for again at the output
        /// column of the transition's predecessor. The column is -1 when the predecessor is not a
        /// multiple-input single-output node, which sends the request through with no column.
        /// </summary>
        protected override void ResetPortColumn()
        {
            base.ResetPortColumn();
            foreach (var port in GrafcetInputPortViewModel)
            {
                GrafcetTransitionNodeViewModel transitionNode = port.ParentElement as GrafcetTransitionNodeViewModel;
                if (transitionNode != null)
                {
                    GrafcetMultipleInputSingleOutput stepNode = _grafcetActions.GetViewModel(transitionNode.GrafcetElement.From) as GrafcetMultipleInputSingleOutput;
                    if (stepNode != null)
                    {
                        GetInputPortViewModel(port.ParentElement, stepNode.GrafcetOutputPortViewModel.Column, false);
                    }
                    else
                    {
                        GetInputPortViewModel(port.ParentElement, -1, false);
                    }
                }
            }
        }

        protected override void UpdatePortColumn(PortPriorityEnum priority)
        {
            //Update the ports
            List<GrafcetPortViewModel> ports = new List<GrafcetPortViewModel>();
            if ((priority & PortPriorityEnum.NoLoopPort) == PortPriorityEnum.NoLoopPort)
            {
                ports.AddRange(GrafcetInputPortViewModel.Where(p => p.ParentElement != null && p.ParentElement.Row <= Row)
                                                        .OrderByDescending(p => p.ParentElement.Row)
                                                        .ThenBy(p => p.ParentElement.Column));
            }
            else if ((priority & PortPriorityEnum.LoopPort) == PortPriorityEnum.LoopPort)
            {
                ports.AddRange(GrafcetInputPortViewModel.Where(p => p.ParentElement != null && p.ParentElement.Row > Row)
                                                        .OrderBy(p => p.ParentElement.Row)
                                                        .ThenBy(p => p.ParentElement.Column));
            }

            // A fork source is pulled into this node's output column from both ends, first the
            // input port here and then the fork's output port, so the link between them ends up
            // vertical.
            foreach (var port in ports)
            {
                GrafcetSingleInputMultipleOutput forkNode = port.ParentElement as GrafcetSingleInputMultipleOutput;
                if (forkNode != null)
                {
                    GetInputPortViewModel(port.ParentElement, GrafcetOutputPortViewModel.Column, false);
                    forkNode.GetOutputPortViewModel(this, GrafcetOutputPortViewModel.Column, false);
                }
                else
                {
                    GrafcetTransitionNodeViewModel transitionNode = port.ParentElement as GrafcetTransitionNodeViewModel;
                    if (transitionNode != null)
                    {
                        // Transition sources are only re-placed when a step can be found upstream.
                        // When the transition does not follow a step directly, its predecessor's
                        // view model must also resolve. Either way the port is asked for at the
                        // transition's own column.
                        GrafcetStepNodeViewModel stepFrom = _grafcetActions.FindElementsFrom<GrafcetStepNodeViewModel>(transitionNode, GrafcetElementType.Step).FirstOrDefault();
                        if (stepFrom != null)
                        {
                            if (transitionNode.GrafcetElement.From is GrafcetNodeStep)
                            {
                                GetInputPortViewModel(port.ParentElement, port.ParentElement.Column, false);
                            }
                            else
                            {
                                GrafcetNodeViewModel previousNode = _grafcetActions.GetViewModel(transitionNode.GrafcetElement.From);
                                if (previousNode != null)
                                {
                                    GetInputPortViewModel(port.ParentElement, port.ParentElement.Column, false);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Must be called before the view model is dropped, so that the element stops calling into
        /// a node that is no longer shown; the base class's subscriptions are removed first.
        /// </summary>
        public override void UnsubscribeEvent()
        {
            base.UnsubscribeEvent();
            GrafcetElement.PropertyChanged -= OnGrafcetElementPropertyChanged;
            GrafcetElement.From.CollectionChanged -= OnGrafcetElementFromCollectionChanged;
        }
    }
}
