// Stands in for GoXam's Route: the points of a link, from the bottom of its first node to the top of
// its second one, squared (down, across, down); invalidating it computes them again.
using System.Collections.Generic;
using System.Windows;

namespace Northwoods.GoXam
{
    public class Route
    {
        private readonly Link _link;
        private readonly List<Point> _points = new List<Point>();

        public Route(Link link)
        {
            this._link = link;
        }

        public LinkRouting Routing { get; set; }

        public LinkCurve Curve { get; set; }

        public IList<Point> Points
        {
            get { return this._points; }
        }

        public int PointsCount
        {
            get { return this._points.Count; }
        }

        public void InvalidateRoute()
        {
            this._points.Clear();
            var from = this._link.FromNode;
            var to = this._link.ToNode;
            if (from == null || to == null)
            {
                return;
            }

            var start = new Point(from.Location.X + from.ActualWidth / 2, from.Location.Y + from.ActualHeight);
            var end = new Point(to.Location.X + to.ActualWidth / 2, to.Location.Y);
            var middle = (start.Y + end.Y) / 2;
            this._points.Add(start);
            this._points.Add(new Point(start.X, middle));
            this._points.Add(new Point(end.X, middle));
            this._points.Add(end);
            this._link.OnRouteChanged();
        }
    }
}
