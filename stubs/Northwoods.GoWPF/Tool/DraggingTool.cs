// Stands in for GoXam's DraggingTool: moves the selected nodes with the mouse and drops them.
using System.Linq;
using System.Windows;

namespace Northwoods.GoXam.Tool
{
    public class DraggingTool : DiagramTool
    {
        private Point _last;

        public override bool CanStart()
        {
            return base.CanStart() && this.Diagram.SelectedParts.OfType<Node>().Any();
        }

        public override void DoStart()
        {
            this._last = this.StartPoint;
            base.DoStart();
        }

        public override void DoMouseMove()
        {
            this.DragOver(this.Diagram.LastMousePointInModel, true, this.MayCopy());
        }

        public override void DoMouseUp()
        {
            this.DropOnto(this.Diagram.LastMousePointInModel);
            base.DoMouseUp();
        }

        protected virtual bool MayCopy()
        {
            return true;
        }

        /// <summary>
        /// Moves the selected nodes by the mouse's move since the last call.
        /// </summary>
        protected virtual void DragOver(Point pt, bool moving, bool copying)
        {
            var delta = pt - this._last;
            this._last = pt;
            foreach (var node in this.Diagram.SelectedParts.OfType<Node>())
            {
                node.Location = node.Location + delta;
            }
        }

        protected virtual void DropOnto(Point position)
        {
            this._last = position;
        }
    }
}
