/*
 * Lets a view start dragging an address out of one of its grid cells and shows the drag icon and
 * cursor while the drag runs. On the first Loaded with drag enabled, the view finds its grid by
 * name and hooks the grid's preview mouse-down, its own drag-over, mouse-up and mouse-move events,
 * and the main window's drop. It also keeps the grid's data context if that is a program workspace
 * presenter or a symbol list presenter. A left press in an editable cell whose field name contains
 * DragableColumn adds a one-shot handler. That handler reads the presenter's selected row address,
 * lets the drag service classify it, and calls DoDragDrop when the service reports a configuration
 * or function-block drag. While the drag runs, OnGiveFeedback sets the cursor from the service
 * state and the icon manager's adorner follows the pointer.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.Catalog.DisplayCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Symbols;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;
using DataCell = Xceed.Wpf.DataGrid.DataCell;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop
{
    /// <summary>
    /// Class containing general methods for a view that have DnD capabilites
    /// </summary>
    public abstract class DragableFromWorkspaceView : UserControl
    {
        /// <summary>
        /// Stays null until a Loaded event finds the named grid; once set, it also keeps later
        /// Loaded events from hooking the handlers a second time.
        /// </summary>
        private GridControl _gridControl;

        /// <summary>
        /// Resolved once in the constructor and left null in design mode.
        /// </summary>
        private readonly IDragAndDropService _dragAndDropService;
        /// <summary>
        /// Set only when the grid's data context is a ProgramWorkspacePresenter. The symbol list
        /// presenter field below is set otherwise, so at most one of the two is non-null.
        /// </summary>
        private ProgramWorkspaceController _programWorkspaceController;
        private SymbolListPresenter _symbolListPresenter;

        public static readonly DependencyProperty EnableDragDropProperty = DependencyProperty.Register(
            "EnableDragDrop", typeof(bool), typeof(DragableFromWorkspaceView), new UIPropertyMetadata(true));

        /// <summary>
        /// Gets or sets a value indicating whether [enable drag drop].
        /// </summary>
        /// <value><c>true</c> if [enable drag drop]; otherwise, <c>false</c>.</value>
        public bool EnableDragDrop
        {
            // Read only in OnLoaded, before the grid is found. Changing it after the handlers are
            // hooked does not unhook them.
            get { return (bool)GetValue(EnableDragDropProperty); }
            set { SetValue(EnableDragDropProperty, value); }
        }

        /// <summary>
        /// The dragable column property
        /// </summary>
        public static readonly DependencyProperty DragableColumnProperty = DependencyProperty.Register(
            "DragableColumn", typeof(string), typeof(DragableFromWorkspaceView), new UIPropertyMetadata("Address"));

        /// <summary>
        /// Gets or sets the dragable column.
        /// </summary>
        /// <value>The dragable column.</value>
        public string DragableColumn
        {
            // Compared with Contains against the cell's FieldName, so the default "Address" also
            // matches a field such as "BaseObject.Address".
            get { return (string)GetValue(DragableColumnProperty); }
            set { SetValue(DragableColumnProperty, value); }
        }

        /// <summary>
        /// The name is passed to FindName on load. If it names an element that is not a
        /// GridControl, the direct cast throws; if nothing has that name, drag and drop stays off.
        /// </summary>
        public static readonly DependencyProperty DataGridNameProperty = DependencyProperty.Register(
            "DataGridName", typeof(string), typeof(DragableFromWorkspaceView), new UIPropertyMetadata("dataGrid"));

        public string DataGridName
        {
            get { return (string)GetValue(DataGridNameProperty); }
            set { SetValue(DataGridNameProperty, value); }
        }

        protected DragableFromWorkspaceView()
        {
            // In the designer, both the service locator lookup and the Loaded hook are skipped, so
            // none of the drag handlers are ever attached.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            _dragAndDropService = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<IDragAndDropService>();

            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            if (_gridControl == null && EnableDragDrop)
            {
                _gridControl = (GridControl)FindName(DataGridName);

                if (_gridControl != null)
                {
                    _gridControl.PreviewMouseDown += OnGridMouseDown;
                    PreviewDragOver += DragOverMethode;

                    MouseLeftButtonUp += ReleaseDrop;
                    MouseMove += ReleaseDrop;

                    // Hides the drag icon when a drop lands anywhere on the main window, including
                    // outside this view.
                    Application.Current.MainWindow.Drop += MainWindowDrop;

                    // If the data context is neither presenter type, both fields stay null and
                    // DataCellOnMouseDown never starts a drag.
                    if (_gridControl.DataContext is ProgramWorkspacePresenter)
                    {
                        _programWorkspaceController = _gridControl.DataContext as ProgramWorkspacePresenter;
                    }
                    else if (_gridControl.DataContext is SymbolListPresenter)
                    {
                        _symbolListPresenter = _gridControl.DataContext as SymbolListPresenter;
                    }
                }
            }
        }

        private void OnGridMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                var directlyOver = Mouse.DirectlyOver as DependencyObject;

                if (directlyOver != null)
                {
                    var currentObject = (DependencyObject)e.OriginalSource;
                    // Walks up from the clicked element to its DataCell. The walk stops at a
                    // non-Visual element, such as a text run, because VisualTreeHelper.GetParent
                    // accepts only visuals; in that case the `as` cast below yields null and no
                    // drag starts.
                    while (currentObject != null && !(currentObject is DataCell) && currentObject is Visual)
                    {
                        currentObject = VisualTreeHelper.GetParent(currentObject);
                    }

                    var cell = currentObject as DataCell;
                    if (cell != null && !cell.ReadOnly && cell.FieldName.Contains(DragableColumn))
                    {
                        // Removing first keeps at most one copy of the handler on the cell.
                        // handledEventsToo is true so the handler still runs if the grid marks the
                        // bubbling MouseDown handled. Because this runs in the tunneling preview,
                        // the handler fires for this same press.
                        cell.RemoveHandler(MouseDownEvent, new RoutedEventHandler(DataCellOnMouseDown));
                        cell.AddHandler(MouseDownEvent, new RoutedEventHandler(DataCellOnMouseDown), true);
                    }
                }
            }
        }

        private void DataCellOnMouseDown(object sender, RoutedEventArgs e)
        {
            var dataCell = sender as DataCell;
            if (dataCell != null)
            {
                // The handler removes itself, so every new drag needs a fresh pass through
                // OnGridMouseDown.
                dataCell.RemoveHandler(MouseDownEvent, new RoutedEventHandler(DataCellOnMouseDown));

                if (_programWorkspaceController != null)
                {
                    if (_programWorkspaceController.IsDragAllowed)
                    {
                        // Uses the presenter's selected row rather than the clicked cell to pick
                        // the address that is dragged.
                        var dataConfigurationViewModel = _programWorkspaceController.SelectedDataObjectVm;

                        if (dataConfigurationViewModel != null && dataConfigurationViewModel.BaseObject != null)
                        {
                            _dragAndDropService.InitializeDragObject(dataConfigurationViewModel.BaseObject.Address);

                            // Only addresses that the service has just classified as a
                            // configuration or a function block start a drag; any other address is
                            // ignored.
                            if (_dragAndDropService.IsDraggingConfiguration || _dragAndDropService.IsDraggingFunctionBlock)
                            {
                                // DoDragDrop blocks until the drop completes or is cancelled. Only
                                // the Copy effect is offered, and the payload wraps the address
                                // string.
                                DragDrop.DoDragDrop(this, new DraggedObject<string>(dataConfigurationViewModel.BaseObject.Address),
                                    DragDropEffects.Copy);
                            }
                        }
                    }
                }
                else if (_symbolListPresenter != null && _symbolListPresenter.ProgramWorkspaceController != null
                    && _symbolListPresenter.ProgramWorkspaceController.IsDragAllowed)
                {
                    // For the symbol list, permission to drag comes from the workspace controller
                    // that the symbol list presenter holds.
                    var dataConfigurationViewModel = _symbolListPresenter.SelectedSymbolItemViewModel;
                    if (dataConfigurationViewModel != null && dataConfigurationViewModel.BaseObject != null)
                    {
                        _dragAndDropService.InitializeDragObject(dataConfigurationViewModel.BaseObject.Address);

                        if (_dragAndDropService.IsDraggingConfiguration || _dragAndDropService.IsDraggingFunctionBlock)
                        {
                            DragDrop.DoDragDrop(this, new DraggedObject<string>(dataConfigurationViewModel.BaseObject.Address),
                                DragDropEffects.Copy);
                        }
                    }
                }
            }
        }

        protected static void MainWindowDrop(object sender, DragEventArgs e)
        {
            DragAndDropIconManager.Instance.StopDrag();
        }

        protected void ReleaseDrop(object sender, MouseEventArgs e)
        {
            DragAndDropIconManager.Instance.StopDrag();
        }

        /// <summary>
        /// Runs only when the icon manager has both an adorner and a layer. It makes the adorner
        /// visible, moves it to the pointer position relative to the adorner container, and asks
        /// the layer to redraw it.
        /// </summary>
        protected void DragOverMethode(object sender, DragEventArgs e)
        {
            if (DragAndDropIconManager.Instance.Adorner != null && DragAndDropIconManager.Instance.AdornerLayer != null && e != null)
            {
                DragAndDropIconManager.Instance.Adorner.Visibility = Visibility.Visible;
                DragAndDropIconManager.Instance.Adorner.UpdatePosition(e.GetPosition(DragAndDropIconManager.Instance.AdornerContainer));
                DragAndDropIconManager.Instance.AdornerLayer.Update(DragAndDropIconManager.Instance.Adorner.AdornedElement);
            }
        }

        /// <summary>
        /// Raised on this drag source throughout DoDragDrop. Only the Unavailable state replaces
        /// the default cursors with the No cursor; any state not listed leaves UseDefaultCursors
        /// unchanged. Handled is always set so that the cursor set here is kept.
        /// </summary>
        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            switch (_dragAndDropService.DragAndDropState)
            {
                case DragAndDropState.Available:
                    e.UseDefaultCursors = true;
                    break;
                case DragAndDropState.Unavailable:
                    e.UseDefaultCursors = false;
                    Mouse.SetCursor(Cursors.No);
                    break;
                case DragAndDropState.None:
                    e.UseDefaultCursors = true;
                    break;
            }

            e.Handled = true;
        }
    }
}
