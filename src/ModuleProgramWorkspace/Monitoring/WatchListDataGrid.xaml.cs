/*
 * Keeps the PLC animation table in step with the watch list rows the user can see. On Loaded it
 * attaches to the presenter's WatchListController. On load, unload, scroll and a change of the
 * selected watch list, it collects the expressions of rows in the visual tree. It then has
 * WatchListHelper add or remove monitored expressions by difference, or only stores the
 * expressions while the application is not synchronised with the PLC. It also pushes the grid
 * selection into the controller and copies a clicked expression or symbol into the presenter's
 * search text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring
{
    public partial class WatchListDataGrid
    {
        /// <summary>
        /// Set only by Subscribe and cleared by Unsubscribe; the handlers that use it check it for
        /// null, so events arriving before load or after unload do nothing.
        /// </summary>
        private WatchListController _watchListController;

        public WatchListDataGrid()
        {
            InitializeComponent();
            var resizeHelper = new GridColumnResizeHelper();
            resizeHelper.AjustColumnsSize(dataGrid, new List<int> { 6 });
            dataGrid.SelectionChanged += OnDataGridSelectionChanged;
            // Editing starts from the begin-edit command or from a click on the cell that is
            // already current, not from the first click on a cell.
            dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;

            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        ///<summary>
        /// Event Handler For Copy Text
        ///</summary>
        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Runs only when the sender has a context menu and the grid's data context is not
            // null; otherwise the search text is left unchanged.
            var control = sender as FrameworkElement;
            if (control != null && control.ContextMenu != null)
            {
                var presenter = (ProgramWorkspacePresenter)(dataGrid.DataContext);
                if (presenter != null)
                {
                    DependencyObject originalSource = (DependencyObject)e.OriginalSource;
                    // Walks up the visual tree from the clicked element to the enclosing DataCell,
                    // or stops when it runs out of parents.
                    while (originalSource != null && !(originalSource is DataCell))
                        originalSource = VisualTreeHelper.GetParent(originalSource);
                    if (originalSource != null)
                    {
                        DataCell clickCell = originalSource as DataCell;
                        // Only the expression and symbol columns feed the search; right-clicks on
                        // other columns change nothing.
                        if (clickCell.FieldName.Equals("Expression") || clickCell.FieldName.Equals("BaseObject.Symbol"))
                        {
                            presenter.SearchText = Convert.ToString(clickCell.Content);
                        }
                    }
                }
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first means a repeated Loaded never leaves the handler attached twice
            // or attached to an earlier controller.
            Unsubscribe();
            Subscribe();
            // Queued at Loaded priority so the rows exist in the visual tree when
            // GetVisibleObjects looks for them.
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(UpdateAnimationTableObjects));
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                UpdateAnimationTableObjects();
                // The queued action may run after the control has been loaded again; in that case
                // the subscription is kept.
                if (!IsLoaded)
                {
                    Unsubscribe();
                }
            }));
        }

        private void ForceComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = sender as ComboBox;
            // Reacts only to a plain replacement, with one item added and one removed and the
            // added item now selected. The grid edit is then committed at once, and if committing
            // throws, the edit is cancelled.
            if (comboBox != null && e.AddedItems != null && e.RemovedItems != null && e.AddedItems.Count == 1
                && e.RemovedItems.Count == 1 && e.AddedItems[0] == comboBox.SelectedItem)
            {
                try
                {
                    dataGrid.EndEdit();
                }
                catch
                {
                    dataGrid.CancelEdit();
                }
            }
        }

        private void OnWatchListControllerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedWatchList")
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(UpdateAnimationTableObjects));
            }
        }

        private void OnDataGridSelectionChanged(object sender, DataGridSelectionChangedEventArgs e)
        {
            if (_watchListController != null)
            {
                _watchListController.SelectedWatchedObject = dataGrid.SelectedItem as WatchListItemViewModel;
                // A fresh list is assigned on every change, so the controller never holds items
                // from an earlier selection.
                _watchListController.SelectedWatchedObjects = new List<WatchListItemViewModel>();
                foreach (WatchListItemViewModel watchListItemViewModel in dataGrid.SelectedItems)
                {
                    _watchListController.SelectedWatchedObjects.Add(watchListItemViewModel);
                }
            }
        }

        private void OnDataGridScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            UpdateAnimationTableObjects();
        }

        private IEnumerable<string> GetVisibleObjects()
        {
            var visibleRows = new List<string>();
            // Counts only DataRow elements present in the visual tree whose view model allows
            // adding to the scan list; duplicate expressions are kept.
            foreach (DataRow row in TreeHelper.FindVisualChildren<DataRow>(dataGrid))
            {
                var viewModel = row.DataContext as WatchListItemViewModel;
                if (viewModel != null && viewModel.CanAddToScanList)
                {
                    visibleRows.Add(viewModel.Expression);
                }
            }
            return visibleRows;
        }

        private void UpdateAnimationTableObjects()
        {
            if (_watchListController == null)
            {
                return;
            }
            var expressions = GetVisibleObjects();
            // When is sync with PLC is not true we need to store the elements of the list in a temporary containe
            if (!_watchListController.ApplicationContext.IsSyncWithPlc)
            {
                WatchListHelper.Instance.StoreWatchlistExpressions(expressions);
                return;
            }
            // ToList takes a snapshot, so both lazy Except differences are computed against the
            // set monitored before the removal call runs. Example: monitored {A, B} and visible
            // {B, C} removes A and adds C, and B stays.
            var watchedExpressions = WatchListHelper.Instance.GetMonitoredExpressionsInWatchList().ToList();
            var itemsToRemove = watchedExpressions.Except(expressions);
            var itemsToAdd = expressions.Except(watchedExpressions);

            WatchListHelper.Instance.DynamicallyRemoveAnimationTableObjects(itemsToRemove);
            WatchListHelper.Instance.DynamicallyAddAnimationTableObjects(itemsToAdd);
        }

        private void Unsubscribe()
        {
            if (_watchListController != null)
            {
                _watchListController.PropertyChanged -= OnWatchListControllerPropertyChanged;
                _watchListController = null;
            }
        }

        private void Subscribe()
        {
            var presenter = DataContext as ProgramWorkspacePresenter;
            if (presenter != null)
            {
                // The controller is read from the presenter at load time, so a later controller
                // change is picked up only on the next Loaded.
                _watchListController = presenter.WatchListController;
                _watchListController.PropertyChanged += OnWatchListControllerPropertyChanged;
            }
        }
    }
}
