// Stands in for GoXam's RelinkingTool: drags the end of the selected link to another node; the old
// link goes through the command handler's delete and the new one through the model's link addition.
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
                var from = link.FromNode;
                if (this.Diagram.CommandHandler.CanDelete())
                {
                    this.Diagram.CommandHandler.Delete();
                    this.Diagram.Model.AddLink(from.Data, null, target.Data, null);
                }
            }

            base.DoMouseUp();
        }

        public virtual bool IsValidLink(Node fromnode, FrameworkElement fromport, Node tonode, FrameworkElement toport)
        {
            return fromnode != null && tonode != null && fromnode != tonode;
        }
    }
}
