/*
 * Lays a bar chart's parts out in one row, left to right, with each child's width in proportion to
 * its item's percentage among all the children's percentages; measuring finds the height, and
 * arranging splits the width.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.BarChart
{
    /// <summary>
    /// Lays the parts of a bar chart side by side, each as wide as its share (its item's percentage).
    /// </summary>
    public class BarChartPanel : Panel
    {
        /// <summary>
        /// Children are measured with unbounded width, and the panel takes the tallest child's
        /// height; an unbounded width is reported as 0.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            double height = 0;
            foreach (UIElement child in this.InternalChildren)
            {
                child.Measure(new Size(double.PositiveInfinity, availableSize.Height));
                height = Math.Max(height, child.DesiredSize.Height);
            }

            return new Size(double.IsInfinity(availableSize.Width) ? 0 : availableSize.Width, height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // A child whose data context is not an IBarChartItem, or whose percentage is negative,
            // gets a share of 0.
            var shares = this.InternalChildren.Cast<FrameworkElement>().Select(c => c.DataContext is IBarChartItem ? Math.Max(0, ((IBarChartItem)c.DataContext).Percentage) : 0).ToList();
            var total = shares.Sum();
            double x = 0;
            for (int i = 0; i < shares.Count; i++)
            {
                // With shares 25 and 75 on a width of 200, the children get 50 and 150; if all
                // shares are 0, every child gets width 0.
                var width = total > 0 ? finalSize.Width * shares[i] / total : 0;
                this.InternalChildren[i].Arrange(new Rect(x, 0, width, finalSize.Height));
                x += width;
            }

            return finalSize;
        }
    }
}
