/*
 * Attached behaviour that switches the rows and cells of a data grid between editable and
 * read-only, depending on whether the program workspace is locked or connected, and recolours
 * cells for selection, validation errors and locked state. Setting the attached property on a
 * GridControl hooks Loaded and Unloaded. Loaded then subscribes to the grid, its scroll viewer,
 * the current project, the application context, the workspace controller, its memory
 * representation and any selected IlLadderController with its rung. Each relevant change ends in
 * GridAnalysis, which applies read-only rules from an allocated-object count and a per-type list
 * of fields that stay editable online. All state is static and bound to a single grid, and only
 * rows present in the visual tree are changed, so scroll, visibility and items-source events run
 * the analysis again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ApplicationContext;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using Xceed.Wpf.DataGrid;
using Math = System.Math;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors
{
    /// <summary>
    /// Holds only static members. Every handler works on the one grid and scroll viewer stored in
    /// the static fields below.
    /// </summary>
    public class OnlineGridModificationBehaviour
    {
        #region Fields and properties

        /// <summary>
        /// Resolved once during type initialization, so the service locator must be configured
        /// before this class is first used.
        /// </summary>
        private static readonly IProgramWorkspaceController ProgramWorkspaceController =
            ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();

        // The project made current, which an opened project replaces.
        private static ProjectDescriptor CurrentProject
        {
            // Looked up again on each access, unlike the services captured in static readonly
            // fields.
            get { return ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject; }
        }

        /// <summary>
        /// Captured once at type initialization. Its IsConnected, OperationInProgress and
        /// CanEditProgram notifications start a new analysis.
        /// </summary>
        private static readonly IApplicationContext ApplicationContext =
            ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().ApplicationContext;

        /// <summary>
        /// Any change of value on a GridControl, including the first set, reaches
        /// OnPropertyChangedCallback, which hooks the grid. Setting the default value on a grid
        /// that has never had another value raises no callback, so the grid is not hooked. The
        /// analysis takes its mapping type from the workspace controller's SelectedMappingType.
        /// </summary>
        public static readonly DependencyProperty ProgramTreeItemTypeProperty =
            DependencyProperty.RegisterAttached("ProgramTreeItemType", typeof(ProgramTreeItemType),
                typeof(OnlineGridModificationBehaviour),
                new UIPropertyMetadata(default(ProgramTreeItemType),
                    OnPropertyChangedCallback));

        /// <summary>
        /// The grid every method acts on. It is overwritten by the property callback and by each
        /// Loaded and Unloaded event, so the most recent of these wins.
        /// </summary>
        private static GridControl _gridControl;
        /// <summary>
        /// Set only in GridOnLoaded from the grid template. The scroll, visibility and items-source
        /// handlers read it, so they rely on Loaded having run first.
        /// </summary>
        private static ScrollViewer _scrollViewer;

        /// <summary>
        /// Fully opaque pure red, used for any cell whose row reports a non-empty message for that
        /// cell's field.
        /// </summary>
        private static readonly SolidColorBrush ErrorBackground = new SolidColorBrush(new Color
                                                                      {
                                                                          A = 255,
                                                                          R = 255,
                                                                          G = 0,
                                                                          B = 0
                                                                      });

        /// <summary>
        /// Resource brushes are looked up once at type initialization. TryFindResource gives null
        /// when the key is missing, and the "as" cast gives null when the resource has another
        /// brush type, so the affected cells then get no brush.
        /// </summary>
        private static readonly SolidColorBrush
            LockedForeground = Application.Current.TryFindResource("SEColor_SpecificGridRowLockedForeground") as SolidColorBrush;

        private static readonly SolidColorBrush
            LockedBackground = Application.Current.TryFindResource("SEColor_SpecificGridRowLocked") as SolidColorBrush;

        private static readonly SolidColorBrush BaseForeground =
            Application.Current.TryFindResource("SEColor_SpecificGridRowBaseForeground") as SolidColorBrush;

        private static readonly SolidColorBrush BaseBackground =
            Application.Current.TryFindResource("SEColor_SpecificGridRowBase") as SolidColorBrush;

        private static readonly SolidColorBrush SelectionForeground =
            Application.Current.TryFindResource("SEColor_SpecificGridRowSelectedForeground") as SolidColorBrush;

        /// <summary>
        /// Unlike the other lookups, this resource must be a LinearGradientBrush. A SolidColorBrush
        /// under this key would leave the field null.
        /// </summary>
        private static readonly LinearGradientBrush SelectionBackground =
            Application.Current.TryFindResource("SEColor_SpecificGridRowSelected") as LinearGradientBrush;

        #endregion

        #region Static methods

        #region Attached Property accesessor

        /// <summary>
        /// Returns the property's registered default when the object has no value of its own.
        /// </summary>
        public static ProgramTreeItemType GetProgramTreeItemType(DependencyObject obj)
        {
            return (ProgramTreeItemType)obj.GetValue(ProgramTreeItemTypeProperty);
        }

        public static void SetProgramTreeItemType(DependencyObject obj, ProgramTreeItemType value)
        {
            obj.SetValue(ProgramTreeItemTypeProperty, value);
        }

        #endregion

        /// <summary>
        /// Ignores any target that is not a GridControl. Loaded and Unloaded handlers are added
        /// again on each value change of the property.
        /// </summary>
        private static void OnPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridControl gridControl = d as GridControl;
            if (gridControl != null)
            {
                _gridControl = gridControl;
                _gridControl.Loaded += GridOnLoaded;
                _gridControl.Unloaded += GridOnUnloaded;
            }
        }

        /// <summary>
        /// Runs the subscription side of the behaviour. Every handler added here has a matching
        /// removal in GridOnUnloaded, and the initial analysis runs only after all the
        /// subscriptions are in place.
        /// </summary>
        private static void GridOnLoaded(object sender, RoutedEventArgs e)
        {
            _gridControl = sender as GridControl;
            if (_gridControl != null)
            {
                _gridControl.IsVisibleChanged += GridControlOnIsVisibleChanged;
                _gridControl.SelectionChanged += GridControlOnSelectionChanged;
                _gridControl.ItemsSourceChangeCompleted += GridControlOnItemsSourceChangeCompleted;

                // The template has been applied by the time Loaded fires. A template with no
                // ScrollViewer named PART_ScrollViewer makes the load throw.
                _scrollViewer = _gridControl.Template.FindName("PART_ScrollViewer", _gridControl) as ScrollViewer;
                if (_scrollViewer == null)
                {
                    throw new ArgumentException("_scrollViewer");
                }
                _scrollViewer.ScrollChanged += OnScrollChanged;

                CurrentProject.PropertyChanged += CurrentProjectOnPropertyChanged;
                ApplicationContext.PropertyChanged += ApplicationContextOnPropertyChanged;

                ProgramWorkspaceController.PropertyChanged += ProgramWorkspaceControllerOnPropertyChanged;

                ProgramWorkspaceController.MemoryObjectRepresentation.PropertyChanged += MemoryObjectRepresentationOnPropertyChanged;

                // Rung notifications are followed only while the selected POU controller is an
                // IlLadderController. Its selected rung's view model is hooked so that
                // HasPendingChanges can start a new analysis.
                var ilLadderController = ProgramWorkspaceController.SelectedPouController as IlLadderController;
                if (ilLadderController != null)
                {
                    ilLadderController.PropertyChanged += IlLadderControllerOnPropertyChanged;
                    if (ilLadderController.SelectedRung != null)
                    {
                        ilLadderController.SelectedRung.RungViewModel.PropertyChanged += OnRungViewModelPropertyChanged;
                    }
                }

                // No scroll edge is passed, so read-only state is applied at once rather than
                // deferred.
                GridAnalysis(false);
            }
        }

        /// <summary>
        /// With offset 0 and ScrollableHeight 0, nothing can scroll, and only the start flag is
        /// passed. With offset 120 of 120, the call is (false, true), which brings the last item
        /// into view. With offset 50 of 120, both flags are false and the analysis runs
        /// synchronously.
        /// </summary>
        private static void GridControlOnItemsSourceChangeCompleted(object sender, EventArgs eventArgs)
        {
            if (_scrollViewer.VerticalOffset == 0 && _scrollViewer.ScrollableHeight == _scrollViewer.VerticalOffset)
            {
                GridAnalysis(true);
            }
            else
            {
                GridAnalysis(_scrollViewer.VerticalOffset == 0,
                             _scrollViewer.ScrollableHeight == _scrollViewer.VerticalOffset);
            }
        }

        /// <summary>
        /// PropertyName is dereferenced, so the event must carry a name. Other property names are
        /// ignored.
        /// </summary>
        private static void ApplicationContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("IsConnected") ||
                e.PropertyName.Equals("OperationInProgress") ||
                e.PropertyName.Equals("CanEditProgram"))
            {
                GridAnalysis(false);
            }
        }

        /// <summary>
        /// The project's ManagementLevel is the only project property that triggers a new analysis.
        /// </summary>
        private static void CurrentProjectOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("ManagementLevel"))
            {
                GridAnalysis(false);
            }
        }

        /// <summary>
        /// Removes the handlers GridOnLoaded added. The IlLadderController and rung unhooked here
        /// are the ones selected at unload time.
        /// </summary>
        private static void GridOnUnloaded(object sender, RoutedEventArgs e)
        {
            _gridControl = sender as GridControl;
            if (_gridControl != null)
            {
                _gridControl.ItemsSourceChangeCompleted -= GridControlOnItemsSourceChangeCompleted;
                _gridControl.IsVisibleChanged -= GridControlOnIsVisibleChanged;
                _gridControl.SelectionChanged -= GridControlOnSelectionChanged;
                _scrollViewer.ScrollChanged -= OnScrollChanged;
                ApplicationContext.PropertyChanged -= ApplicationContextOnPropertyChanged;
                CurrentProject.PropertyChanged -= CurrentProjectOnPropertyChanged;
                ProgramWorkspaceController.MemoryObjectRepresentation.PropertyChanged -= MemoryObjectRepresentationOnPropertyChanged;
                ProgramWorkspaceController.PropertyChanged -= ProgramWorkspaceControllerOnPropertyChanged;
                var ilLadderController = ProgramWorkspaceController.SelectedPouController as IlLadderController;
                if (ilLadderController != null)
                {
                    ilLadderController.PropertyChanged -= IlLadderControllerOnPropertyChanged;
                    if (ilLadderController.SelectedRung != null)
                    {
                        ilLadderController.SelectedRung.RungViewModel.PropertyChanged -= OnRungViewModelPropertyChanged;
                    }
                }

                // Restores default colours on the selected row and detaches the edit handlers from
                // its cells.
                UpdateRowStatus(_gridControl.SelectedItem as IDataConfigurationViewModel, false);
            }
        }

        /// <summary>
        /// Runs on both becoming visible and becoming hidden, using the same edge test as
        /// GridControlOnItemsSourceChangeCompleted.
        /// </summary>
        private static void GridControlOnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_scrollViewer.VerticalOffset == 0 && _scrollViewer.ScrollableHeight == _scrollViewer.VerticalOffset)
            {
                GridAnalysis(true);
            }
            else
            {
                GridAnalysis(_scrollViewer.VerticalOffset == 0,
                             _scrollViewer.ScrollableHeight == _scrollViewer.VerticalOffset);
            }
        }

        /// <summary>
        /// Only the first SelectionInfo is processed. Deselected rows go first, so a row that is
        /// both removed and added ends up in selection colours. Each foreach casts its items, so
        /// every selected item must implement IDataConfigurationViewModel.
        /// </summary>
        private static void GridControlOnSelectionChanged(object sender, DataGridSelectionChangedEventArgs e)
        {
            if (e.SelectionInfos.Any())
            {
                SelectionInfo selectionInfo = e.SelectionInfos[0];
                var removedItems = selectionInfo.RemovedItems;
                if (removedItems.Any())
                {
                    foreach (IDataConfigurationViewModel item in removedItems)
                    {
                        UpdateRowStatus(item, false);
                    }
                }
                var addedItems = selectionInfo.AddedItems;
                if (addedItems.Any())
                {
                    foreach (IDataConfigurationViewModel item in addedItems)
                    {
                        UpdateRowStatus(item, true);
                    }
                }
            }
        }

        /// <summary>
        /// Reapplies selection colours to the row of a cell whose edit began or ended. It passes
        /// false because the handlers are already attached. The event is marked handled so it does
        /// not continue routing.
        /// </summary>
        private static void OnEditBeginOrEnd(object sender, RoutedEventArgs routedEventArgs)
        {
            Cell cell = sender as Cell;
            if (cell != null)
            {
                ApplyCellSelection(cell.FindVisualAncestor<DataRow>(), false);
            }
            routedEventArgs.Handled = true;
        }

        /// <summary>
        /// The start flag needs both offset 0 and a nonzero vertical change, so an extent-only
        /// change at the top is not treated as start. The end test rounds the offset: 119.6 against
        /// a ScrollableHeight of 120 counts as end. When nothing can scroll, offset 0 equals
        /// ScrollableHeight 0, so the end flag is set instead.
        /// </summary>
        private static void OnScrollChanged(object sender, ScrollChangedEventArgs scrollChangedEventArgs)
        {
            GridAnalysis(scrollChangedEventArgs.VerticalOffset == 0 && scrollChangedEventArgs.VerticalChange != 0d,
                         _scrollViewer.ScrollableHeight == Math.Round(scrollChangedEventArgs.VerticalOffset));
        }

        /// <summary>
        /// LineDown moves the offset, which raises ScrollChanged, and that handler runs
        /// GridAnalysis under the new memory type. If the view is already at the bottom, the offset
        /// does not move and no new analysis follows.
        /// </summary>
        private static void MemoryObjectRepresentationOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // !!! Trick !!! 
            if (e.PropertyName.Equals("MemoryTypePropertyChanging"))
            {
                RefreshGridTrick(true);
            }
        }

        /// <summary>
        /// On SelectedPouControllerChanging, the property still holds the outgoing controller, so
        /// it and its rung are unhooked. On SelectedPouController, the incoming one is hooked. Both
        /// notifications then run an analysis. This depends on the controller raising Changing
        /// before it swaps the value.
        /// </summary>
        private static void ProgramWorkspaceControllerOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IProgramWorkspaceController programWorkspaceController = sender as IProgramWorkspaceController;
            if (programWorkspaceController != null)
            {
                if (e.PropertyName.Equals("IsLockedOrConnected"))
                {
                    GridAnalysis(false);
                }
                else if ((e.PropertyName.Equals("SelectedPouControllerChanging") ||
                          e.PropertyName.Equals("SelectedPouController")))
                {
                    if (e.PropertyName.Equals("SelectedPouControllerChanging"))
                    {
                        var ilLadderController =
                            programWorkspaceController.SelectedPouController as
                            IlLadderController;
                        if (ilLadderController != null)
                        {
                            ilLadderController.PropertyChanged -= IlLadderControllerOnPropertyChanged;
                            if (ilLadderController.SelectedRung != null)
                            {
                                ilLadderController.SelectedRung.RungViewModel.PropertyChanged -=
                                    OnRungViewModelPropertyChanged;
                            }
                        }
                    }
                    else if (e.PropertyName.Equals("SelectedPouController"))
                    {
                        var ilLadderController =
                            programWorkspaceController.SelectedPouController as
                            IlLadderController;
                        if (ilLadderController != null)
                        {
                            ilLadderController.PropertyChanged += IlLadderControllerOnPropertyChanged;
                            if (ilLadderController.SelectedRung != null)
                            {
                                ilLadderController.SelectedRung.RungViewModel.PropertyChanged +=
                                    OnRungViewModelPropertyChanged;
                            }
                        }
                    }
                    GridAnalysis(false);
                }
            }
        }

        /// <summary>
        /// Uses the same changing/changed pair as the POU controller handler, here for the selected
        /// rung. The old rung's view model is unhooked before the swap, and the new one is hooked
        /// after it.
        /// </summary>
        private static void IlLadderControllerOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IlLadderController ilLadderController = sender as IlLadderController;
            if (ilLadderController != null)
            {
                if (e.PropertyName.Equals("SelectedRungChanging") || e.PropertyName.Equals("SelectedRung"))
                {
                    if (e.PropertyName.Equals("SelectedRungChanging"))
                    {
                        if (ilLadderController.SelectedRung != null)
                        {
                            ilLadderController.SelectedRung.RungViewModel.PropertyChanged -=
                                OnRungViewModelPropertyChanged;
                        }
                    }
                    else if (e.PropertyName.Equals("SelectedRung"))
                    {
                        if (ilLadderController.SelectedRung != null)
                        {
                            ilLadderController.SelectedRung.RungViewModel.PropertyChanged +=
                                OnRungViewModelPropertyChanged;
                        }
                    }
                    GridAnalysis(false);
                }
            }
        }

        /// <summary>
        /// Only HasPendingChanges from a RungViewModel sender leads to a new analysis.
        /// </summary>
        private static void OnRungViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RungViewModel rvm = sender as RungViewModel;
            if (rvm != null && e.PropertyName.Equals("HasPendingChanges"))
            {
                GridAnalysis(false);
            }
        }

        /// <summary>
        /// Every call in this class passes true.
        /// </summary>
        private static void RefreshGridTrick(bool down)
        {
            if (down)
            {
                _scrollViewer.LineDown();
            }
            else
            {
                _scrollViewer.LineUp();
            }
        }

        /// <summary>
        /// Clears any earlier read-only marks before a locked analysis applies its own rules.
        /// Without this, rows made read-only under the previous mapping type or count would stay
        /// that way.
        /// </summary>
        private static void ResetPreviousAnalysis()
        {
            UnsetReadonlyGrid(_gridControl);
        }

        /// <summary>
        /// When both flags are set, the end flag wins. Bringing the first or last item into view
        /// realizes those rows. The read-only pass is then queued at ApplicationIdle, after the
        /// dispatcher's layout and render work, so the visual tree walk finds them. Without an edge
        /// flag, the pass runs immediately.
        /// </summary>
        private static void GridAnalysis(bool startOfScrollviewer = false, bool endOfScrollviewer = false)
        {
            if (endOfScrollviewer)
            {
                // Fix scroll issues
                if (_gridControl.Items.Count > 0)
                {
                    _gridControl.BringItemIntoView(_gridControl.Items[_gridControl.Items.Count - 1]);
                }
            }
            else
            {
                if (startOfScrollviewer)
                {
                    // Fix scroll issues
                    if (_gridControl.Items.Count > 0)
                    {
                        _gridControl.BringItemIntoView(_gridControl.Items[0]);
                    }
                }
            }

            // This branch is the editable mode: the workspace is not locked or connected, and no
            // operation is running.
            if (!ProgramWorkspaceController.IsLockedOrConnected && !ApplicationContext.OperationInProgress)
            {
                if (endOfScrollviewer)
                {
                    Dispatcher.CurrentDispatcher.BeginInvoke(new Action<GridControl>(UnsetReadonlyGrid),
                        DispatcherPriority.ApplicationIdle, _gridControl);
                }
                else if (startOfScrollviewer)
                {
                    Dispatcher.CurrentDispatcher.BeginInvoke(new Action<GridControl>(UnsetReadonlyGrid),
                                                             DispatcherPriority.ApplicationIdle, _gridControl);
                }
                else
                {
                    UnsetReadonlyGrid(_gridControl);
                }
            }
            else
            {
                ResetPreviousAnalysis();

                // The count is -1 for mapping types without an allocation and can be 0 when
                // nothing is allocated. Either value, or a type with no fields editable online,
                // falls through to making the whole grid read-only.
                int maxAllocatedIndex = GetMaxAllocatedIndex(ProgramWorkspaceController.SelectedMappingType);
                if (maxAllocatedIndex > 0 &&
                    ProgramWorkspaceController.CanSendConfigurationModificationOnline() &&
                    GetEditablePropertiesInOnlineMode(ProgramWorkspaceController.SelectedMappingType).Any())
                {
                    if (endOfScrollviewer)
                    {
                        Dispatcher.CurrentDispatcher.BeginInvoke(new Action<int>(SetRowReadOnly),
                            DispatcherPriority.ApplicationIdle, maxAllocatedIndex);
                    }
                    else if (startOfScrollviewer)
                    {
                        Dispatcher.CurrentDispatcher.BeginInvoke(new Action<int>(SetRowReadOnly),
                            DispatcherPriority.ApplicationIdle, maxAllocatedIndex);
                    }
                    else
                    {
                        SetRowReadOnly(maxAllocatedIndex);
                    }
                }
                else
                {
                    if (endOfScrollviewer)
                    {
                        Dispatcher.CurrentDispatcher.BeginInvoke(new Action<GridControl>(SetReadonlyGrid),
                            DispatcherPriority.ApplicationIdle, _gridControl);
                    }
                    else if (startOfScrollviewer)
                    {
                        Dispatcher.CurrentDispatcher.BeginInvoke(new Action<GridControl>(SetReadonlyGrid),
                                                                 DispatcherPriority.ApplicationIdle, _gridControl);
                    }
                    else
                    {
                        SetReadonlyGrid(_gridControl);
                    }
                }
            }
            // Runs in every mode. It recolours the currently selected row as selected and attaches
            // its cell edit handlers.
            UpdateRowStatus(_gridControl.SelectedItem as IDataConfigurationViewModel, true);
        }

        /// <summary>
        /// Worked example, timers with a count of 4: a row with Index 4 or more, or one not
        /// editable online, becomes a read-only row. A row with Index 2 stays editable, but every
        /// cell other than Type, Base, Preset and IsRetentive becomes read-only.
        /// </summary>
        private static void SetRowReadOnly(int allocatedObjects)
        {
            foreach (DataRow row in _gridControl.FindVisualChildren<DataRow>())
            {
                IDataConfigurationViewModel dataConfigurationViewModel = row.DataContext as IDataConfigurationViewModel;
                if (dataConfigurationViewModel != null)
                {
                    if (dataConfigurationViewModel.BaseObject.Index >= allocatedObjects ||
                        !dataConfigurationViewModel.IsEditableOnline)
                    {
                        SetReadonlyRow(row);
                    }
                    else
                    {
                        foreach (DataCell cell in row.FindVisualChildren<DataCell>())
                        {
                            SetReadonlyCell(cell, dataConfigurationViewModel);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rows are matched by BaseObject.Index rather than by reference, so every realized row
        /// whose item shares that index is restyled. A null item does nothing.
        /// </summary>
        private static void UpdateRowStatus(IDataConfigurationViewModel item, bool isSelected)
        {
            if (item != null)
            {
                int index = item.BaseObject.Index;
                foreach (DataRow row in _gridControl.FindVisualChildren<DataRow>())
                {
                    IDataConfigurationViewModel dataConfigurationViewModel = row.DataContext as IDataConfigurationViewModel;
                    if (dataConfigurationViewModel != null &&
                        dataConfigurationViewModel.BaseObject.Index == index)
                    {
                        if (isSelected)
                        {
                            ApplyCellSelection(row, true);
                        }
                        else
                        {
                            ApplyCellUnselection(row, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removing each handler before adding it keeps exactly one subscription per cell, however
        /// many times selection is applied. Passing false only recolours.
        /// </summary>
        private static void ApplyCellSelection(DataRow row, bool subscribe)
        {
            foreach (DataCell dataCell in row.FindVisualChildren<DataCell>())
            {
                if (subscribe)
                {
                    dataCell.EditBegun -= OnEditBeginOrEnd;
                    dataCell.EditEnded -= OnEditBeginOrEnd;
                    dataCell.EditBegun += OnEditBeginOrEnd;
                    dataCell.EditEnded += OnEditBeginOrEnd;
                }
                SetSelectedCellStyle(dataCell, row.DataContext as IDataConfigurationViewModel);
            }
        }

        /// <summary>
        /// With unSubscribe set, the cells stop reacting to edit begin and end, and then get
        /// default, locked or error colours.
        /// </summary>
        private static void ApplyCellUnselection(DataRow row, bool unSubscribe)
        {
            foreach (DataCell dataCell in row.FindVisualChildren<DataCell>())
            {
                if (unSubscribe)
                {
                    dataCell.EditBegun -= OnEditBeginOrEnd;
                    dataCell.EditEnded -= OnEditBeginOrEnd;
                }
                SetDefaultCellStyle(dataCell, row.DataContext as IDataConfigurationViewModel);
            }
        }

        /// <summary>
        /// Marks every realized row read-only. Within each row, only the cells outside the editable
        /// list become read-only.
        /// </summary>
        private static void SetReadonlyGrid(GridControl grid)
        {
            foreach (DataRow row in grid.FindVisualChildren<DataRow>())
            {
                SetReadonlyRow(row);
            }
        }

        /// <summary>
        /// Rows not marked read-only still have their cells processed, because SetRowReadOnly can
        /// make single cells read-only without marking the row.
        /// </summary>
        private static void UnsetReadonlyGrid(GridControl grid)
        {
            foreach (DataRow row in grid.FindVisualChildren<DataRow>())
            {
                if (row.ReadOnly)
                {
                    UnsetReadonlyRow(row);
                }
                else
                {
                    foreach (DataCell cell in row.FindVisualChildren<DataCell>())
                    {
                        UnsetReadonlyCell(cell, row.DataContext as IDataConfigurationViewModel);
                    }
                }
            }
        }

        /// <summary>
        /// The row-level flag is set first, then each cell is filtered through the editable-field
        /// list and restyled.
        /// </summary>
        private static void SetReadonlyRow(DataRow row)
        {
            row.ReadOnly = true;
            foreach (DataCell cell in row.FindVisualChildren<DataCell>())
            {
                SetReadonlyCell(cell, row.DataContext as IDataConfigurationViewModel);
            }
        }

        /// <summary>
        /// Clears the row-level flag, then passes each cell through UnsetReadonlyCell for the same
        /// field filter and default colours.
        /// </summary>
        private static void UnsetReadonlyRow(DataRow row)
        {
            row.ReadOnly = false;
            foreach (DataCell cell in row.FindVisualChildren<DataCell>())
            {
                UnsetReadonlyCell(cell, row.DataContext as IDataConfigurationViewModel);
            }
        }

        /// <summary>
        /// Fields in the current type's editable list are left as they are. The list is rebuilt for
        /// each cell. Styling comes after the flag is set because the locked colours depend on
        /// cell.ReadOnly.
        /// </summary>
        private static void SetReadonlyCell(DataCell cell, IDataConfigurationViewModel rowDataContext)
        {
            if (!GetEditablePropertiesInOnlineMode(ProgramWorkspaceController.SelectedMappingType).ToList().Contains(
                cell.FieldName))
            {
                cell.ReadOnly = true;
            }
            SetDefaultCellStyle(cell, rowDataContext);
        }

        /// <summary>
        /// Only fields outside the editable list are set back to writable, and fields in the list
        /// keep their current ReadOnly value.
        /// </summary>
        private static void UnsetReadonlyCell(DataCell cell, IDataConfigurationViewModel rowDataContext)
        {
            if (!GetEditablePropertiesInOnlineMode(ProgramWorkspaceController.SelectedMappingType).ToList().Contains(
                cell.FieldName))
            {
                cell.ReadOnly = false;
            }
            SetDefaultCellStyle(cell, rowDataContext);
        }

        /// <summary>
        /// A non-empty string from the row's indexer for the cell's field name takes priority and
        /// gives the error colours. Otherwise, locked colours need both a locked or connected
        /// workspace and a read-only cell. OperationInProgress does not affect the colour.
        /// </summary>
        private static void SetDefaultCellStyle(DataCell cell, IDataConfigurationViewModel rowDataContext)
        {
            if (rowDataContext != null &&
                !string.IsNullOrEmpty(rowDataContext[cell.FieldName]))
            {
                cell.Background = ErrorBackground;
                cell.Foreground = SelectionForeground;
            }
            else
            {
                if (ProgramWorkspaceController.IsLockedOrConnected && cell.ReadOnly)
                {
                    cell.Background = LockedBackground;
                    cell.Foreground = LockedForeground;
                }
                else
                {
                    cell.Background = BaseBackground;
                    cell.Foreground = BaseForeground;
                }
            }
        }

        /// <summary>
        /// Error colours take priority over selection colours. There is no locked variant while a
        /// row is selected.
        /// </summary>
        private static void SetSelectedCellStyle(DataCell cell, IDataConfigurationViewModel rowDataContext)
        {
            if (rowDataContext != null &&
                !string.IsNullOrEmpty(rowDataContext[cell.FieldName]))
            {
                cell.Background = ErrorBackground;
                cell.Foreground = SelectionForeground;
            }
            else
            {
                cell.Background = SelectionBackground;
                cell.Foreground = SelectionForeground;
            }
        }

        /// <summary>
        /// These names are compared with DataCell.FieldName, so they must match the grid's column
        /// field names exactly. A new list is returned on every call. Any other type gets an empty
        /// list, which makes the grid fully read-only when locked.
        /// </summary>
        private static IEnumerable<string> GetEditablePropertiesInOnlineMode(
            ProgramTreeItemType programTreeItemType)
        {
            switch (programTreeItemType)
            {
                case ProgramTreeItemType.TimerDataManager:
                    return new List<string>
                               {
                                   "Type",
                                   "Base",
                                   "Preset",
                                   "IsRetentive"
                               };
                case ProgramTreeItemType.CounterDataManager:
                    return new List<string>
                               {
                                   "Preset"
                               };
                case ProgramTreeItemType.RegisterDataManager:
                    return new List<string>
                               {
                                   "Type"
                               };
                case ProgramTreeItemType.DrumDataManager:
                    return new List<string>
                               {
                                   "DrumAdvancedViewModel"
                               };
                case ProgramTreeItemType.ScheduleDataManager:
                    return new List<string>
                               {
                                   "OutputBit",
                                   "StartMonth",
                                   "StartDay",
                                   "StartDate",
                                   "EndMonth",
                                   "EndDay",
                                   "EndDate",
                                   "Monday",
                                   "Tuesday",
                                   "Wednesday",
                                   "Thursday",
                                   "Friday",
                                   "Saturday",
                                   "Sunday"
                               };
                case ProgramTreeItemType.ConstantMemoryManager:
                    return new List<string>
                               {
                                   "DecimalValue",
                                   "AsciiValue",
                                   "BinaryValue",
                                   "HexaValue",
                                   "FloatValue"
                               };
                default:
                    return new List<string>();
            }
        }

        /// <summary>
        /// Returns the allocation's ForcedCount for the mapped type, or -1 for types without an
        /// allocation. All constant memory kinds share ConstantWordsMemoryAllocation. For Double or
        /// Real, one is subtracted, so a ForcedCount of 10 gives 9, while Word keeps 10.
        /// </summary>
        private static int GetMaxAllocatedIndex(ProgramTreeItemType programTreeItemType)
        {
            Tuple<IEnumerable<BasePlcObject>, MemoryAllocationEntity> configurationMemoryAllocationTuple;
            switch (programTreeItemType)
            {
                case ProgramTreeItemType.TimerDataManager:
                    configurationMemoryAllocationTuple =
                        new Tuple<IEnumerable<BasePlcObject>, MemoryAllocationEntity>(
                        CurrentProject.SoftwareConfiguration.Timers,
                        CurrentProject.SoftwareConfiguration.TimersMemoryAllocation);
                    break;
                case ProgramTreeItemType.CounterDataManager:
                    configurationMemoryAllocationTuple =
                        new Tuple<IEnumerable<BasePlcObject>, MemoryAllocationEntity>(
                        CurrentProject.SoftwareConfiguration.Counters,
                        CurrentProject.SoftwareConfiguration.CountersMemoryAllocation);
                    break;
                case ProgramTreeItemType.RegisterDataManager:
                    configurationMemoryAllocationTuple =
                        new Tuple<IEnumerable<BasePlcObject>, MemoryAllocationEntity>(
                        CurrentProject.SoftwareConfiguration.Registers,
                        CurrentProject.SoftwareConfiguration.RegistersMemoryAllocation);
                    break;
                case ProgramTreeItemType.DrumDataManager:
                    configurationMemoryAllocationTuple =
                        new Tuple<IEnumerable<BasePlcObject>, MemoryAllocationEntity>(
                        CurrentProject.SoftwareConfiguration.Drums,
                        CurrentProject.SoftwareConfiguration.DrumsMemoryAllocation);
                    break;
                case ProgramTreeItemType.ScheduleDataManager:
                    configurationMemoryAllocationTuple =
                        new Tuple<IEnumerable<BasePlcObject>, MemoryAllocationEntity>(
                        CurrentProject.SoftwareConfiguration.ScheduleBlocks,
                        CurrentProject.SoftwareConfiguration.SchsMemoryAllocation);
                    break;
                case ProgramTreeItemType.ConstantMemoryManager:
                    if (ProgramWorkspaceController.MemoryObjectRepresentation.MemoryType == MemoryTypeEnum.Double)
                    {
                        configurationMemoryAllocationTuple =
                            new Tuple<IEnumerable<BasePlcObject>, MemoryAllocationEntity>(
                            CurrentProject.SoftwareConfiguration.ConstantDoubleWords,
                            CurrentProject.SoftwareConfiguration.ConstantWordsMemoryAllocation);
                    }
                    else if (ProgramWorkspaceController.MemoryObjectRepresentation.MemoryType == MemoryTypeEnum.Real)
                    {
                        configurationMemoryAllocationTuple =
                            new Tuple<IEnumerable<BasePlcObject>, MemoryAllocationEntity>(
                            CurrentProject.SoftwareConfiguration.ConstantMemoryFloats,
                            CurrentProject.SoftwareConfiguration.ConstantWordsMemoryAllocation);
                    }
                    else
                    {
                        configurationMemoryAllocationTuple =
                            new Tuple<IEnumerable<BasePlcObject>, MemoryAllocationEntity>(
                            CurrentProject.SoftwareConfiguration.ConstantWords,
                        CurrentProject.SoftwareConfiguration.ConstantWordsMemoryAllocation);
                    }
                    break;
                default:
                    configurationMemoryAllocationTuple = null;
                    break;
            }

            if (configurationMemoryAllocationTuple == null)
            {
                return -1;
            }

            configurationMemoryAllocationTuple.Item1.ToList();
            MemoryAllocationEntity memoryAllocationEntity = configurationMemoryAllocationTuple.Item2;
            int result = memoryAllocationEntity.ForcedCount;
            if (programTreeItemType == ProgramTreeItemType.ConstantMemoryManager)
            {
                if (ProgramWorkspaceController.MemoryObjectRepresentation.MemoryType == MemoryTypeEnum.Double ||
                    ProgramWorkspaceController.MemoryObjectRepresentation.MemoryType == MemoryTypeEnum.Real)
                {
                    result--;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns false when not locked or connected, and true for unmapped types. Otherwise a row
        /// is writable only when online modification is allowed, the count is positive, the type
        /// has editable fields, the view model is non-null, Index is below the count, and
        /// IsEditableOnline holds. With a count of 4, Index 3 gives false, while Index 4 or a null
        /// view model gives true.
        /// </summary>
        public static bool IsAssistantReadOnly(IDataConfigurationViewModel dataConfigurationViewModel,
            ProgramTreeItemType programTreeItemType)
        {
            if (!ProgramWorkspaceController.IsLockedOrConnected)
            {
                return false;
            }

            int maxAllocatedIndex = GetMaxAllocatedIndex(programTreeItemType);
            if (maxAllocatedIndex == -1)
            {
                return true;
            }

            if (ProgramWorkspaceController.CanSendConfigurationModificationOnline() &&
                maxAllocatedIndex > 0 &&
                GetEditablePropertiesInOnlineMode(programTreeItemType).Any() &&
                dataConfigurationViewModel != null)
            {
                if (dataConfigurationViewModel.BaseObject.Index >= maxAllocatedIndex ||
                    !dataConfigurationViewModel.IsEditableOnline)
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        #endregion
    }
}
