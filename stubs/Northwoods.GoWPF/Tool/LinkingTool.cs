// Stands in for GoXam's LinkingTool: a drag from a node's port to another node's port adds a link
// to the model when the link is valid.
using System.Linq;
using System.Windows;

namespace Northwoods.GoXam.Tool
{
    public class LinkingTool : DiagramTool
    {
        public LinkingTool()
        {
            this.Forwards = true;
        }

        public FrameworkElement StartPort { get; set; }

        public FrameworkElement TargetPort { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the link goes from the start port to the target port.
        /// </summary>
        public bool Forwards { get; set; }

        public override void DoMouseUp()
        {
            var start = Diagram.FindPartAt<Node>(this.StartPort);
            var target = Diagram.FindPartAt<Node>(this.TargetPort);
            var from = this.Forwards ? start : target;
            var to = this.Forwards ? target : start;
            if (this.IsValidLink(from, null, to, null))
            {
                this.Diagram.Model.AddLink(from.Data, null, to.Data, null);
            }

            base.DoMouseUp();
        }

        /// <summary>
        /// A link joins two different nodes that no link joins yet in the same direction.
        /// </summary>
        public virtual bool IsValidLink(Node fromnode, FrameworkElement fromport, Node tonode, FrameworkElement toport)
        {
            return fromnode != null && tonode != null && fromnode != tonode
                && !fromnode.LinksConnected.Any(l => l.FromNode == fromnode && l.ToNode == tonode);
        }
    }
}
