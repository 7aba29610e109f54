/*
 * Shows system bits in an Xceed grid built on DragableFromWorkspaceView, entering edit mode only
 * on the edit command or a click on the current cell. When the control is unloaded, an edit still
 * open is committed, or cancelled if committing throws. Right-clicking a cell gives its context
 * menu the grid's presenter. For address or symbol cells, the cell text is also copied into the
 * presenter's SearchText.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.SimpleObjects
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using AttachedProperties;
    using Business.Controllers.ModuleProgramWorkspace.Mapping;
    using Entities;
    using Entities.Program;
    using Helpers;
    using ModuleProgramWorkspace.DragAndDrop;
    using Xceed.Wpf.DataGrid;

    /// <summary>
    /// Interaction logic for SystemBitDataGrid.xaml
    /// </summary>
    public partial class SystemBitDataGrid : DragableFromWorkspaceView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemBitDataGrid"/> class.
        /// </summary>
        public SystemBitDataGrid()
        {
            this.InitializeComponent();

            // Unloaded fires when the control leaves the visual tree, which is the last chance to
            // commit a cell edit still in progress.
            this.Unloaded += this.ApplyCancelButtons_ApplyButtonClick;

            // Resizes the width of the columns
            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(this.dataGrid, new List<int> { 3 });

            // Editing starts only on the edit command or a click on the current cell
            this.dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
        }

        /// <summary>
        /// Called when [context menu opening].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The ContextMenuEventArgs"/> instance containing the event data.</param>
        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            FrameworkElement element = (FrameworkElement)sender;
            if (element != null && element.ContextMenu != null)
            {
                // Context menus do not inherit DataContext from the grid, so the presenter is set
                // on the menu before it shows.
                element.ContextMenu.DataContext = this.dataGrid.DataContext;

                ProgramWorkspacePresenter dataContext = this.dataGrid.DataContext as ProgramWorkspacePresenter;

                if (dataContext != null)
                {
                    DependencyObject dep = (DependencyObject)e.OriginalSource;

                    // The right-click target is normally a child of the cell's template; the walk
                    // stops at the first DataCell ancestor, or at null when the click was outside
                    // every cell.
                    while ((dep != null) && !(dep is DataCell))
                    {
                        dep = VisualTreeHelper.GetParent(dep);
                    }

                    if (dep != null && dep is DataCell)
                    {
                        DataCell dataCell = dep as DataCell;
                        // Only the address and symbol columns set SearchText; other cells leave it
                        // unchanged.
                        if (dataCell.FieldName.Equals("BaseObject.Address") || dataCell.FieldName.Equals("Symbol"))
                        {
                            dataContext.SearchText = System.Convert.ToString(dataCell.Content);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To commit modified value when one change directly in dataGrid
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The RoutedEventArgs"/> instance containing the event data.</param>
        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // If committing throws, the exception is caught and the edit is cancelled instead,
                // which discards the typed value.
                this.dataGrid.EndEdit();
            }
            catch
            {
                this.dataGrid.CancelEdit();
            }
        }
    }
}
