// Stand-in for the maker's grid control (JaldeMex.CustomerSoftware.Pace.CSGridControl): the
// product's grid, an Xceed data grid, whose template holds its rows' scroll viewer (PART_ScrollViewer).
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.CustomerSoftware.Pace.CSGridControl
{
    /// <summary>
    /// The product's grid.
    /// </summary>
    public class GridControl : DataGridControl
    {
        // The grid's template: its rows in a scroll viewer, PART_ScrollViewer, which its behaviours follow
        // and scroll (its offset and scrollable height are the rows', as the behaviours read them with the
        // offsets of the scrolls reaching it); the wheel over the rows scrolls it (the inner grid's own viewer,
        // never short of room, would take it). The headers scroll with the rows, all of them realized. The grid
        // takes no theme style (a content control's, which would replace this template).
        static GridControl()
        {
            OverridesDefaultStyleProperty.OverrideMetadata(typeof(GridControl), new FrameworkPropertyMetadata(true));
            var scrollViewer = new FrameworkElementFactory(typeof(ScrollViewer), "PART_ScrollViewer");
            scrollViewer.SetValue(ScrollViewer.HorizontalScrollBarVisibilityProperty, ScrollBarVisibility.Disabled);
            scrollViewer.SetValue(ScrollViewer.VerticalScrollBarVisibilityProperty, ScrollBarVisibility.Auto);
            scrollViewer.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            TemplateProperty.OverrideMetadata(typeof(GridControl), new FrameworkPropertyMetadata(new ControlTemplate(typeof(GridControl)) { VisualTree = scrollViewer }));
        }

        public GridControl()
        {
            this.PreviewMouseWheel += (s, e) =>
            {
                var scrollViewer = this.Template.FindName("PART_ScrollViewer", this) as ScrollViewer;
                var source = e.OriginalSource as Visual;
                if (scrollViewer != null && source != null && source.IsDescendantOf(this))
                {
                    scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta / 2.5);
                    e.Handled = true;
                }
            };

            // Only the rows' scrolls reach PART_ScrollViewer: those of the inner grid's viewers (never scrolled
            // down) stop at the inner grid.
            ((UIElement)this.Content).AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler((s, e) => e.Handled = true));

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
