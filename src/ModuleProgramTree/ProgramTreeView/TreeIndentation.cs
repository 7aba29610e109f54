/*
 * Turns an attached integer Width into a left indent: setting it on a FrameworkElement runs
 * OnWidthChanged, which replaces the element's whole Margin.
 */
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView
{
    /// <summary>
    /// Indents a tree node's content by a width in pixels (the level converter's value), as its left margin.
    /// </summary>
    public static class TreeIndentation
    {
        public static readonly DependencyProperty WidthProperty =
            DependencyProperty.RegisterAttached("Width", typeof(int), typeof(TreeIndentation), new PropertyMetadata(0, OnWidthChanged));

        public static int GetWidth(DependencyObject element)
        {
            return (int)element.GetValue(WidthProperty);
        }

        public static void SetWidth(DependencyObject element, int value)
        {
            element.SetValue(WidthProperty, value);
        }

        private static void OnWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as FrameworkElement;
            if (element != null)
            {
                // Top, right and bottom become zero, so any margin set in markup is overwritten; a
                // width of 24 gives Thickness(24, 0, 0, 0).
                element.Margin = new Thickness((int)e.NewValue, 0, 0, 0);
            }
        }
    }
}
