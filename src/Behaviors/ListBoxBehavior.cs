using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors
{
    /// <summary>
    /// Defines behaviors for a ListBox.
    /// </summary>
    public class ListBoxBehavior
    {
        /// <summary>
        /// The scroll selected item into view property
        /// </summary>
        public static readonly DependencyProperty ScrollSelectedItemIntoViewProperty =
            DependencyProperty.RegisterAttached("ScrollSelectedItemIntoView",
                typeof(bool),
                typeof(ListBoxBehavior),
                new UIPropertyMetadata(false, OnScrollSelectedItemIntoViewPropertyChanged));

        /// <summary>
        /// Gets the scroll selected item into view property from the specified dependency object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static bool GetScrollSelectedItemIntoView(DependencyObject obj)
        {
            return (bool)obj.GetValue(ScrollSelectedItemIntoViewProperty);
        }

        /// <summary>
        /// Sets the scroll selected item into view property on the specified dependency object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetScrollSelectedItemIntoView(DependencyObject obj, bool value)
        {
            obj.SetValue(ScrollSelectedItemIntoViewProperty, value);
        }

        /// <summary>
        /// Called when [scroll selected item into view property changed].
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnScrollSelectedItemIntoViewPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ListBox listBox = d as ListBox;
            if (listBox != null && e.NewValue is bool)
            {
                if ((bool)e.NewValue)
                {
                    listBox.SelectionChanged += OnListBoxSelectionChanged;
                }
                else
                {
                    listBox.SelectionChanged -= OnListBoxSelectionChanged;
                }
            }
        }

        /// <summary>
        /// Called when [list box selection changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
        private static void OnListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(e.OriginalSource is ListBox))
            {
                return;
            }

            var listBox = (ListBox)e.OriginalSource;
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                listBox.Dispatcher.BeginInvoke(
                    (Action)(() =>
                    {
                        try
                        {
                            listBox.UpdateLayout();
                            if (listBox.SelectedItem != null)
                            {
                                listBox.ScrollIntoView(listBox.SelectedItem);
                            }
                        }
                        catch (InvalidOperationException)
                        {
                            // supresses Exception Operation is not valid because it is in a scrolling operation; this is a rare edge case
                        }
                    }));
            }
        }
    }
}
