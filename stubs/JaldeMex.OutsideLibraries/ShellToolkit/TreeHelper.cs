// Stand-in for the maker's shell toolkit (JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers): the
// search of an element's ancestors and descendants in the visual tree.
using System.Windows;
using System.Windows.Media;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers
{
    public static class TreeHelper
    {
        /// <summary>
        /// Gets the visual descendants of a type of an element, nearest first in each branch.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> FindVisualChildren<T>(DependencyObject element) where T : DependencyObject
        {
            var count = element == null ? 0 : VisualTreeHelper.GetChildrenCount(element);
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T)
                {
                    yield return (T)child;
                }

                foreach (var descendant in FindVisualChildren<T>(child))
                {
                    yield return descendant;
                }
            }
        }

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
