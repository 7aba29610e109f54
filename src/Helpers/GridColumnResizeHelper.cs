/*
 * Stretches chosen grid columns so all columns together fill the grid's width. AjustColumnsSize
 * stores one grid and its column list and hooks Loaded and Unloaded; each Loaded queues AutoFit on
 * the grid's dispatcher. The first Unloaded removes both handlers, so a later reload is not
 * refitted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Xceed.Wpf.DataGrid;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers
{
    public class GridColumnResizeHelper
    {
        private List<int> _resizablesColumnsIndexes;
        private GridControl _grid;

        /// <summary>
        /// One grid is held per instance; a null grid is ignored.
        /// </summary>
        public void AjustColumnsSize(GridControl grid, List<int> resizablesColumnsIndexes = null)
        {
            if (grid != null)
            {
                _grid = grid;
                _resizablesColumnsIndexes = resizablesColumnsIndexes;
                grid.Loaded += GridLoadedCallback;
                grid.Unloaded += GridUnloadedCallback;
            }
        }

        void GridUnloadedCallback(object sender, RoutedEventArgs routedEventArgs)
        {
            _grid.Loaded -= GridLoadedCallback;
            _grid.Unloaded -= GridUnloadedCallback;
        }

        void GridLoadedCallback(object sender, RoutedEventArgs e)
        {
            GridLoaded(_grid.Dispatcher, _grid, _resizablesColumnsIndexes);
        }

        private void GridLoaded(Dispatcher dispatcher, GridControl grid, List<int> resizablesColumnsIndexes)
        {
            if (dispatcher != null && grid != null)
            {
                // Background priority runs the fit after pending layout, when ActualWidth holds
                // the laid-out width.
                dispatcher.BeginInvoke(new System.Action(() =>
                {
                    AutoFit(grid, resizablesColumnsIndexes);
                }), DispatcherPriority.Background);
            }
        }

        /// <summary>
        ///  This function is used to auto fit grid columns with grid width.
        /// </summary>
        /// <param name="grid">Grid control supporting count of columns</param>
        /// <param name="resizablesColumnsIndexes">List of resizable columns indexes</param>
        public static void AutoFit(GridControl grid, List<int> resizablesColumnsIndexes = null)
        {
             // Without a list, every visible column counts as resizable.
             List<int> _resizablesColumnsIndexes = resizablesColumnsIndexes ?? grid.VisibleColumns.Select(c=>c.Index).ToList();
             var totalWidthMinusEstimableSize = grid.VisibleColumns.Cast<Column>().Sum(col => (double)col.Width);
             // Spare width is shared equally: width 600, visible columns 100, 100 and 150, two
             // resizable, gives (600 - 350 - 50) / 2 = 100 added to each; a negative share shrinks
             // them.
             var value = (grid.ActualWidth - totalWidthMinusEstimableSize - 50) / _resizablesColumnsIndexes.Count;
             if (!double.IsNaN(value))
             {
                 foreach (int colIndex in _resizablesColumnsIndexes)
                 {
                     var column = grid.VisibleColumns.FirstOrDefault(c => c.Index == colIndex);
                     if (column != null)
                     {
                         // A column whose new width would not be positive falls back to its
                         // MinWidth; indexes with no visible column are skipped.
                         column.Width = (double)column.Width + value > 0 ? (double)column.Width + value : column.MinWidth;
                     }
                 }
             }
        }
    }
}
