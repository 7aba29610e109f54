// Stand-in for the maker's grid control (JaldeMex.CustomerSoftware.Pace.CSGridControl): the
// product's grid, an Xceed data grid.
using System;
using System.Windows;
using System.Windows.Threading;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.CustomerSoftware.Pace.CSGridControl
{
    /// <summary>
    /// The product's grid.
    /// </summary>
    public class GridControl : DataGridControl
    {
        /// <summary>
        /// Occurs once the rows of a new items source are shown.
        /// </summary>
        public event EventHandler ItemsSourceChangeCompleted;

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ItemsSourceProperty)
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
}
