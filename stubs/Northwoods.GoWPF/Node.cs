// Stands in for GoXam's Node: a node part, at its data's location (its position), its bounds, and the links connected to it.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Northwoods.GoXam.Model;

namespace Northwoods.GoXam
{
    public class Node : Part
    {
        public Node(Diagram diagram, object data)
            : base(diagram, data)
        {
            this.ContentTemplate = diagram.NodeTemplate;
            this.UpdatePosition();
        }

        public Point Location
        {
            get
            {
                var data = this.Data as INodeData;
                return data == null ? new Point() : data.Location;
            }

            set
            {
                var data = this.Data as INodeData;
                if (data != null)
                {
                    data.Location = value;
                }

                this.UpdatePosition();
            }
        }

        /// <summary>
        /// Gets the top left point of the node in the model.
        /// </summary>
        public Point Position
        {
            get { return this.Location; }
        }

        public override Rect Bounds
        {
            get { return new Rect(this.Location, new Size(this.ActualWidth, this.ActualHeight)); }
        }

        public IEnumerable<Link> LinksConnected
        {
            get { return this.Diagram.Links.Where(l => l.FromNode == this || l.ToNode == this).ToList(); }
        }

        internal void UpdatePosition()
        {
            Canvas.SetLeft(this, this.Location.X);
            Canvas.SetTop(this, this.Location.Y);
        }
    }
}
