/*
 * Keeps relinking in a sequential function chart diagram to valid step and transition connections.
 * While a relink runs, DoStart sets every node's Tag to true and DoStop sets it back to false, so
 * anything that reads Tag knows a relink is in progress. IsValidLink keeps all of the base tool's
 * checks and then adds Grafcet rules on top, based on the element types of the two nodes' view
 * models.
 */
using Northwoods.GoXam;
using Northwoods.GoXam.Tool;
using System.Windows;
using Node = Northwoods.GoXam.Node;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Tools
{
    public class GrafcetRelinkingTool : RelinkingTool
    {
        /// <summary>
        /// This override is empty, so none of the base class's deactivation logic runs when the
        /// tool is deactivated.
        /// </summary>
        public override void DoDeactivate()
        {
            // Do nothing
        }

        public override void DoStart()
        {
            // Nodes are flagged before the base start runs, so they are already marked when the
            // relink begins.
            SetAllNodesPortsVisible(true);

            base.DoStart();
        }

        public override void DoStop()
        {
            // The base stop runs first, and the flags are cleared only afterwards.
            base.DoStop();

            SetAllNodesPortsVisible(false);
        }

        private void SetAllNodesPortsVisible(bool visibility)
        {
            // Tag holds a boxed bool here, so any binding or template that reads it must expect a
            // bool.
            foreach (Node node in Diagram.Nodes)
            {
                ((FrameworkElement)node).Tag = visibility;
            }
        }

        /// <summary>
        /// Rules: a Step, InitialStep, StepJump, Actions or Macrostep may link only to a Transition
        /// or a Step, and a Transition may link only to a Step. For example, Transition to
        /// Transition returns false, while Step to Transition returns true. Links between nodes
        /// whose data is not a GrafcetNodeViewModel, and source types not named in the switch, are
        /// decided by the base check alone.
        /// </summary>
        public override bool IsValidLink(Node fromnode, FrameworkElement fromport, Node tonode, FrameworkElement toport)
        {
            if (!base.IsValidLink(fromnode, fromport, tonode, toport))
            {
                return false;
            }

            var sourceNodeViewModel = fromnode.Data as GrafcetNodeViewModel;
            var destinationNodeViewModel = tonode.Data as GrafcetNodeViewModel;

            // We check if we are trying to connect valid connections
            if (sourceNodeViewModel != null && destinationNodeViewModel != null)
            {
                switch (sourceNodeViewModel.GrafcetElementType)
                {
                    case GrafcetElementType.Step:
                        if ((destinationNodeViewModel.GrafcetElementType != GrafcetElementType.Transition)
                                && (destinationNodeViewModel.GrafcetElementType != GrafcetElementType.Step))
                        {
                            return false;
                        }
                        break;
                    case GrafcetElementType.Transition:
                        if (destinationNodeViewModel.GrafcetElementType != GrafcetElementType.Step)
                        {
                            return false;
                        }
                        break;
                    case GrafcetElementType.StepJump:
                    case GrafcetElementType.InitialStep:
                    case GrafcetElementType.Actions:
                    case GrafcetElementType.Macrostep:
                        if ((destinationNodeViewModel.GrafcetElementType != GrafcetElementType.Transition)
                                && (destinationNodeViewModel.GrafcetElementType != GrafcetElementType.Step))
                        {
                            return false;
                        }
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Both the node and the port id must match the selected link's destination, so a different
        /// port on the same node does not count as equal.
        /// </summary>
        private bool IsEqualToSelectedLinkDestination(Node toNode, string toPortId)
        {
            return toNode.Equals(Diagram.SelectedLink.ToNode) && toPortId == Diagram.SelectedLink.ToPortId;
        }

        /// <summary>
        /// This is the origin counterpart: both the node and the port id must match the selected
        /// link's source.
        /// </summary>
        private bool IsEqualToSelectedLinkOrigin(Node fromNode, string fromPortId)
        {
            return fromNode.Equals(Diagram.SelectedLink.FromNode) && fromPortId == Diagram.SelectedLink.FromPortId;
        }
    }
}
