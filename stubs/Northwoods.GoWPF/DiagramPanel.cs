// Stands in for GoXam's DiagramPanel: the scale, scroll position and bounds of the diagram's canvas,
// and its image. Its scale tells when it changes (a zoom slider bound to it follows it).
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Northwoods.GoXam
{
    /// <summary>
    /// Drives the canvas's render transform, translating before scaling, so Position is in model
    /// units; Scale is clamped to MinimumScale..MaximumScale (0.0001 to 10000 by default) and
    /// raises PropertyChanged only when the clamped value differs. For example, setting 20000
    /// stores 10000, and setting it again raises nothing.
    /// </summary>
    public class DiagramPanel : INotifyPropertyChanged
    {
        private readonly Diagram _diagram;
        private readonly ScaleTransform _scale = new ScaleTransform(1, 1);
        private readonly TranslateTransform _translate = new TranslateTransform();
        private readonly Canvas _canvas;
        private Point _position;

        public DiagramPanel(Diagram diagram, Canvas canvas)
        {
            this._diagram = diagram;
            this._canvas = canvas;
            var transforms = new TransformGroup();
            transforms.Children.Add(this._translate);
            transforms.Children.Add(this._scale);
            canvas.RenderTransform = transforms;
            this.MinimumScale = 0.0001;
            this.MaximumScale = 10000;
        }

        public event PropertyChangedEventHandler PropertyChanged;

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
                if (scale == this._scale.ScaleX)
                {
                    return;
                }

                this._scale.ScaleX = scale;
                this._scale.ScaleY = scale;
                var handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("Scale"));
                }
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
            // Converts to view pixels; a point inside an AutoScrollRegion margin moves Position by
            // a fixed 10 model units per call on that axis, and IsAutoScrolling stays true until a
            // call finds no margin hit or StopAutoScroll runs.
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

        /// <summary>
        /// Draws the diagram's bounds (its fixed bounds when set) on its background into an image, at 96 dpi.
        /// </summary>
        public BitmapSource MakeBitmap()
        {
            var bounds = this.DiagramBounds;
            // With no nodes and no fixed bounds the bounds are 0 by 0, so this still yields a 1 by
            // 1 image.
            var width = (int)Math.Ceiling(Math.Max(1, bounds.Width));
            var height = (int)Math.Ceiling(Math.Max(1, bounds.Height));
            var visual = new DrawingVisual();
            using (var context = visual.RenderOpen())
            {
                var area = new Rect(0, 0, width, height);
                context.DrawRectangle(this._diagram.Background ?? Brushes.White, null, area);
                var parts = new VisualBrush(this._canvas)
                {
                    Stretch = Stretch.None,
                    ViewboxUnits = BrushMappingMode.Absolute,
                    Viewbox = new Rect(bounds.X, bounds.Y, width, height),
                    AlignmentX = AlignmentX.Left,
                    AlignmentY = AlignmentY.Top
                };
                context.DrawRectangle(parts, null, area);
            }

            var bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            bitmap.Freeze();
            return bitmap;
        }

        public void StopAutoScroll()
        {
            this.IsAutoScrolling = false;
        }
    }
}
