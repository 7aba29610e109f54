using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// The orientation of a virtualized viewport, attached to its element so that its parts read it.
    /// </summary>
    public static class ViewportServices
    {
        public static readonly DependencyProperty ViewportOrientationProperty = DependencyProperty.RegisterAttached(
            "ViewportOrientation", typeof(Orientation), typeof(ViewportServices),
            new FrameworkPropertyMetadata(Orientation.Vertical, FrameworkPropertyMetadataOptions.Inherits));

        public static Orientation GetViewportOrientation(DependencyObject element)
        {
            return (Orientation)element.GetValue(ViewportOrientationProperty);
        }

        public static void SetViewportOrientation(DependencyObject element, Orientation value)
        {
            element.SetValue(ViewportOrientationProperty, value);
        }
    }
}
