// Stands in for GoXam's DiagramPanel: the scale, scroll position and bounds of the diagram's canvas.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Northwoods.GoXam
{
    public class DiagramPanel
    {
        private readonly Diagram _diagram;
        private readonly ScaleTransform _scale = new ScaleTransform(1, 1);
        private readonly TranslateTransform _translate = new TranslateTransform();
        private Point _position;

        public DiagramPanel(Diagram diagram, Canvas canvas)
        {
            this._diagram = diagram;
            var transforms = new TransformGroup();
            transforms.Children.Add(this._translate);
            transforms.Children.Add(this._scale);
            canvas.RenderTransform = transforms;
            this.MinimumScale = 0.0001;
            this.MaximumScale = 10000;
        }

        public Rect FixedBounds { get; set; }

        public double MinimumScale { get; set; }

        public double MaximumScale { get; set; }

        public Thickness AutoScrollRegion { get; set; }

        public int AutoScrollDelay { get; set; }

        public Point ZoomPoint { get; set; }

        public double Scale
        {
            get { return this._scale.ScaleX; }
            set
            {
                var scale = Math.Max(this.MinimumScale, Math.Min(this.MaximumScale, value));
                this._scale.ScaleX = scale;
                this._scale.ScaleY = scale;
            }
        }

        public Point Position
        {
            get { return this._position; }
            set
            {
                this._position = value;
                this._translate.X = -value.X;
                this._translate.Y = -value.Y;
            }
        }

        /// <summary>
        /// Gets the fixed bounds when set, else the bounds of the nodes.
        /// </summary>
        public Rect DiagramBounds
        {
            get
            {
                if (!this.FixedBounds.IsEmpty && this.FixedBounds.Width > 0)
                {
                    return this.FixedBounds;
                }

                var nodes = this._diagram.Nodes.ToList();
                if (nodes.Count == 0)
                {
                    return new Rect();
                }

                var left = nodes.Min(n => n.Location.X);
                var top = nodes.Min(n => n.Location.Y);
                return new Rect(left, top, nodes.Max(n => n.Location.X + n.ActualWidth) - left, nodes.Max(n => n.Location.Y + n.ActualHeight) - top);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the panel scrolls on its own (the mouse near an edge while a tool runs).
        /// </summary>
        public bool IsAutoScrolling { get; private set; }

        public void CenterPart(Part part)
        {
            var node = part as Node;
            if (node != null)
            {
                var viewWidth = this._diagram.ActualWidth / this.Scale;
                var viewHeight = this._diagram.ActualHeight / this.Scale;
                this.Position = new Point(node.Location.X + node.ActualWidth / 2 - viewWidth / 2, node.Location.Y + node.ActualHeight / 2 - viewHeight / 2);
            }
        }

        /// <summary>
        /// Scrolls toward a model point that lies in the auto-scroll margin of the view.
        /// </summary>
        public void DoAutoScroll(Point modelPoint)
        {
            var x = (modelPoint.X - this.Position.X) * this.Scale;
            var y = (modelPoint.Y - this.Position.Y) * this.Scale;
            var dx = x < this.AutoScrollRegion.Left ? -10 : x > this._diagram.ActualWidth - this.AutoScrollRegion.Right ? 10 : 0;
            var dy = y < this.AutoScrollRegion.Top ? -10 : y > this._diagram.ActualHeight - this.AutoScrollRegion.Bottom ? 10 : 0;
            this.IsAutoScrolling = dx != 0 || dy != 0;
            if (this.IsAutoScrolling)
            {
                this.Position = new Point(this.Position.X + dx, this.Position.Y + dy);
            }
        }

        public void StopAutoScroll()
        {
            this.IsAutoScrolling = false;
        }
    }
}
