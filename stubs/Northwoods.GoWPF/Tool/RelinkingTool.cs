// Stands in for GoXam's RelinkingTool: drags the end of the selected link to another node, through
// the model's relinking.
using System.Windows;

namespace Northwoods.GoXam.Tool
{
    public class RelinkingTool : DiagramTool
    {
        public FrameworkElement TargetPort { get; set; }

        public override void DoMouseUp()
        {
            var link = this.Diagram.SelectedLink;
            var target = Diagram.FindPartAt<Node>(this.TargetPort);
            if (link != null && target != null && target != link.ToNode && this.IsValidLink(link.FromNode, null, target, null))
            {
                this.Diagram.Model.RelinkTo(link.Data, target.Data);
            }

            base.DoMouseUp();
        }

        public virtual bool IsValidLink(Node fromnode, FrameworkElement fromport, Node tonode, FrameworkElement toport)
        {
            return fromnode != null && tonode != null && fromnode != tonode;
        }
    }
}
