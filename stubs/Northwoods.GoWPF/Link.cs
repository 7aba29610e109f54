// Stands in for GoXam's Link: a link part between the nodes of its data's keys, drawn along its route, whose area is its bounds.
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Northwoods.GoXam.Model;

namespace Northwoods.GoXam
{
    /// <summary>
    /// Draws its route as a black polyline two units thick that is refreshed only through
    /// OnRouteChanged; its ends are found by looking up the data's keys in the model, then the node
    /// made for that data.
    /// </summary>
    public class Link : Part
    {
        private readonly Polyline _line = new Polyline { Stroke = Brushes.Black, StrokeThickness = 2 };

        public Link(Diagram diagram, object data)
            : base(diagram, data)
        {
            this.Route = new Route(this);
            this.Content = this._line;
        }

        public Route Route { get; private set; }

        /// <summary>
        /// Gets the area of the link's route, empty without one.
        /// </summary>
        public override Rect Bounds
        {
            get
            {
                var bounds = Rect.Empty;
                foreach (var point in this.Route.Points)
                {
                    bounds.Union(point);
                }

                return bounds;
            }
        }

        public object FromData
        {
            get { return this.Diagram.Model == null || !(this.Data is ILinkData) ? null : this.Diagram.Model.FindNodeByKey(((ILinkData)this.Data).FromKey); }
        }

        public object ToData
        {
            get { return this.Diagram.Model == null || !(this.Data is ILinkData) ? null : this.Diagram.Model.FindNodeByKey(((ILinkData)this.Data).ToKey); }
        }

        public Node FromNode
        {
            get { return this.Diagram.PartManager.FindNodeForData(this.FromData, this.Diagram.Model); }
        }

        public Node ToNode
        {
            get { return this.Diagram.PartManager.FindNodeForData(this.ToData, this.Diagram.Model); }
        }

        public string FromPortId
        {
            get { return this.Data is ILinkData ? ((ILinkData)this.Data).FromPortId : null; }
        }

        public string ToPortId
        {
            get { return this.Data is ILinkData ? ((ILinkData)this.Data).ToPortId : null; }
        }

        internal void OnRouteChanged()
        {
            this._line.Points = new PointCollection(this.Route.Points);
        }
    }
}
