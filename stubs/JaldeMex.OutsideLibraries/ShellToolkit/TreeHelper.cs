// Stands in for the shell toolkit's TreeHelper (JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers): visual tree searches.
using System.Windows;
using System.Windows.Media;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers
{
    public static class TreeHelper
    {
        /// <summary>
        /// Gets the nearest ancestor of a type in the visual tree, null for none.
        /// </summary>
        public static T FindVisualAncestor<T>(DependencyObject element) where T : DependencyObject
        {
            var parent = element == null ? null : VisualTreeHelper.GetParent(element);
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            return (T)parent;
        }
    }
}
