using System.Windows;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors
{
    /// <summary>
    /// Provides useful behavior related to the visibility of a GridControl Column.
    /// </summary>
    public class GridControlVisibilityBehavior
    {
        /// <summary>
        /// The is visible property
        /// </summary>
        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.RegisterAttached("IsVisible", typeof(bool), typeof(GridControlVisibilityBehavior), new UIPropertyMetadata(true, OnIsVisibleChanged));

        /// <summary>
        /// Gets if is visible property.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static bool GetIsVisible(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsVisibleProperty);
        }

        /// <summary>
        /// Sets the is visible property.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public static void SetIsVisible(DependencyObject obj, bool value)
        {
            obj.SetValue(IsVisibleProperty, value);
        }

        /// <summary>
        /// Called when the is visible property changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ColumnBase column = d as ColumnBase;
            if (column == null)
                return;

            if (!GetIsVisible(column))
            {
                column.Visible = false;
                return;
            }

            column.Visible = true;
        }
    }
}
