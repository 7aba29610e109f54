// Stand-in for DevExpress (DevExpress.Xpf.Core): the adorner that shows a control over an element,
// placed at the element's top left corner and sized to its content.
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace DevExpress.Xpf.Core
{
    /// <summary>
    /// An adorner holding one child element, drawn over the adorned element.
    /// </summary>
    public class AdornerContainer : Adorner
    {
        private readonly UIElement _child;

        public AdornerContainer(UIElement adornedElement, UIElement child)
            : base(adornedElement)
        {
            this._child = child;
            this.AddVisualChild(child);
            this.AddLogicalChild(child);
        }

        /// <summary>
        /// Gets the element shown.
        /// </summary>
        public UIElement Child
        {
            get { return this._child; }
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return this._child;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            this._child.Measure(constraint);
            return this._child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            this._child.Arrange(new Rect(finalSize));
            return finalSize;
        }
    }
}
