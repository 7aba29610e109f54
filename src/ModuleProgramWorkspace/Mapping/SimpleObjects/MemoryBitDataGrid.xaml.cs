/*
 * Code-behind for a memory-bit data grid that can be dragged from the workspace view. The
 * constructor passes column index 3 to GridColumnResizeHelper, switches editing to single-click,
 * and ties Unloaded to the edit-commit handler. When a context menu opens, the handler gives it
 * the grid's DataContext and, if that is a ProgramWorkspacePresenter, copies the right-clicked
 * address or symbol cell's text into the presenter's SearchText.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.SimpleObjects
{
    /// <summary>
    /// Interaction logic for MemoryBitDataGrid.xaml
    /// </summary>
    public partial class MemoryBitDataGrid : DragableFromWorkspaceView
    {      
        public MemoryBitDataGrid()
        {
            InitializeComponent();
            // Reuses the apply handler, so an edit still open when the control unloads is
            // committed or, if that throws, cancelled.
            this.Unloaded += this.ApplyCancelButtons_ApplyButtonClick;

            var columnResizeHelper = new GridColumnResizeHelper();
            columnResizeHelper.AjustColumnsSize(dataGrid, new System.Collections.Generic.List<int> { 3 });  

            // to avoid double-click to begin edit
            this.dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;          
        }

        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // A sender that is not a FrameworkElement throws InvalidCastException on this cast;
            // the null check only covers a null sender.
            var fe = (FrameworkElement)sender;
            if (fe != null && fe.ContextMenu != null)
            {
                fe.ContextMenu.DataContext = this.dataGrid.DataContext;

                var model = this.dataGrid.DataContext as ProgramWorkspacePresenter;
                if (model != null)
                {
                    DependencyObject dependencyObject = (DependencyObject) e.OriginalSource;
                    // Climbs from the clicked element up the visual tree to its enclosing
                    // DataCell; a click outside any cell ends at null and changes nothing.
                    while ((dependencyObject != null) && !(dependencyObject is DataCell))
                    {
                        dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
                    }

                    if (dependencyObject != null)
                    {
                        var dataCell = dependencyObject as DataCell;
                        // Only the address and symbol columns feed the search; other cells leave
                        // SearchText as it was.
                        if (dataCell.FieldName.Equals("BaseObject.Address") ||
                            dataCell.FieldName.Equals("Symbol"))
                        {
                            // Convert.ToString turns null content into an empty string, so an
                            // empty cell clears the search.
                            model.SearchText = System.Convert.ToString(dataCell.Content);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any exception from EndEdit is swallowed and the pending edit is discarded with
        /// CancelEdit.
        /// </summary>
        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                this.dataGrid.EndEdit();
            }
            catch
            {
                this.dataGrid.CancelEdit();
            }
        }
    }

}
