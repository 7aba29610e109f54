// Stand-in for the maker's shell toolkit (JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers): the
// search of an element's ancestors and descendants in the visual tree.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers
{
    public static class TreeHelper
    {
        /// <summary>
        /// Gets the nearest visual ancestor of a type, or null.
        /// </summary>
        public static T FindVisualAncestor<T>(this DependencyObject element) where T : DependencyObject
        {
            var current = element == null ? null : VisualTreeHelper.GetParent(element);
            while (current != null && !(current is T))
            {
                current = VisualTreeHelper.GetParent(current);
            }

            return current as T;
        }
    
        /// <summary>
        /// Gets the first visual descendant of a type, searched depth first, or null.
        /// </summary>
        public static T FindVisualChild<T>(this DependencyObject element) where T : DependencyObject
        {
            return FindVisualChildren<T>(element).FirstOrDefault();
        }

        /// <summary>
        /// Gets the first visual descendant of a type (or of a type derived from it), or null.
        /// </summary>
        public static DependencyObject FindVisualChild(DependencyObject element, Type type)
        {
            return FindVisualChildren<DependencyObject>(element).FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>
        /// Gets the visual descendants of a type, depth first.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject element) where T : DependencyObject
        {
            if (element == null || !(element is Visual || element is System.Windows.Media.Media3D.Visual3D))
            {
                yield break;
            }

            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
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
    }
}
