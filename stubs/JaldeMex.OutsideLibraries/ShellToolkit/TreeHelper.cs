// Stand-in for the maker's shell toolkit (JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers): the
// search of an element's ancestors in the visual tree.
using System.Windows;
using System.Windows.Media;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers
{
    public static class TreeHelper
    {
        /// <summary>
        /// Gets the nearest visual ancestor of a type, or null.
        /// </summary>
        public static T FindVisualAncestor<T>(DependencyObject element) where T : DependencyObject
        {
            var current = element == null ? null : VisualTreeHelper.GetParent(element);
            while (current != null && !(current is T))
            {
                current = VisualTreeHelper.GetParent(current);
            }

            return current as T;
        }
    }
}
