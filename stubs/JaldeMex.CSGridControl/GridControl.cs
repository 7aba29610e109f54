// Stand-in for the maker's grid control (JaldeMex.CustomerSoftware.Pace.CSGridControl): the
// product's grid, an Xceed data grid, whose template holds its rows' scroll viewer (PART_ScrollViewer).
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.CustomerSoftware.Pace.CSGridControl
{
    /// <summary>
    /// The product's grid.
    /// </summary>
    public class GridControl : DataGridControl
    {
        // The grid's template: its rows in a scroll viewer, PART_ScrollViewer, which its behaviours follow; it
        // leaves the inner grid its room, so that the grid scrolls (and virtualizes) its rows itself under fixed
        // headers, and its scrolls bubble to it.
        static GridControl()
        {
            var scrollViewer = new FrameworkElementFactory(typeof(ScrollViewer), "PART_ScrollViewer");
            scrollViewer.SetValue(ScrollViewer.HorizontalScrollBarVisibilityProperty, ScrollBarVisibility.Disabled);
            scrollViewer.SetValue(ScrollViewer.VerticalScrollBarVisibilityProperty, ScrollBarVisibility.Disabled);
            scrollViewer.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            TemplateProperty.OverrideMetadata(typeof(GridControl), new FrameworkPropertyMetadata(new ControlTemplate(typeof(GridControl)) { VisualTree = scrollViewer }));
        }

        public GridControl()
        {
            // Its items source filled again (cleared, then its rows added) is shown as a new one.
            ((INotifyCollectionChanged)this.Items).CollectionChanged += (s, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    this.RaiseItemsSourceChangeCompleted();
                }
            };
        }

        /// <summary>
        /// Occurs once the rows of a new items source are shown.
        /// </summary>
        public event EventHandler ItemsSourceChangeCompleted;

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ItemsSourceProperty)
            {
                this.RaiseItemsSourceChangeCompleted();
            }
        }

        private void RaiseItemsSourceChangeCompleted()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                var handler = this.ItemsSourceChangeCompleted;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }));
        }
    }
}
