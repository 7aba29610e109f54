// Stands in for GoXam's ClickCreatingTool: a double click on the background inserts a node.
using System.Collections;
using System.Windows;
using Northwoods.GoXam.Model;

namespace Northwoods.GoXam.Tool
{
    public class ClickCreatingTool : DiagramTool
    {
        public object PrototypeData { get; set; }

        public override void DoMouseUp()
        {
            this.InsertNode(this.Diagram.LastMousePointInModel);
            base.DoMouseUp();
        }

        /// <summary>
        /// Adds the prototype data to the model at the position.
        /// </summary>
        public virtual void InsertNode(Point position)
        {
            var nodes = this.Diagram.Model == null ? null : this.Diagram.Model.NodesSource as IList;
            var data = this.PrototypeData as INodeData;
            if (nodes != null && data != null)
            {
                data.Location = position;
                nodes.Add(data);
            }
        }
    }
}
