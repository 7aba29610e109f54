using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.DisplayCatalog
{
    /// <summary>
    /// The picture of a device that follows the mouse while the device is dragged.
    /// </summary>
    public class DragDropDeviceAdorner : Adorner
    {
        private readonly UIElement _picture;
        private Point _position;

        /// <summary>
        /// Initializes a new instance of the <see cref="DragDropDeviceAdorner"/> class.
        /// </summary>
        /// <param name="adornedElement">The view the device is dragged from.</param>
        /// <param name="picture">The picture of the device.</param>
        public DragDropDeviceAdorner(UIElement adornedElement, UIElement picture)
            : base(adornedElement)
        {
            this._picture = picture;
            this.IsHitTestVisible = false;
            this.AddVisualChild(picture);
        }

        /// <inheritdoc />
        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Moves the picture to a point of the adorned view.
        /// </summary>
        public void UpdatePosition(Point position)
        {
            this._position = position;
            this.InvalidateArrange();
        }

        /// <inheritdoc />
        protected override Visual GetVisualChild(int index)
        {
            return this._picture;
        }

        /// <inheritdoc />
        protected override Size MeasureOverride(Size constraint)
        {
            this._picture.Measure(constraint);
            return this._picture.DesiredSize;
        }

        /// <inheritdoc />
        protected override Size ArrangeOverride(Size finalSize)
        {
            this._picture.Arrange(new Rect(this._position, this._picture.DesiredSize));
            return finalSize;
        }
    }
}
