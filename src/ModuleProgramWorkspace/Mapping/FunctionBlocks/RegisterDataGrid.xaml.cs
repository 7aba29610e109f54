/*
 * A Xceed DataGrid view that can be dragged from the workspace, commits any pending cell edit when
 * unloaded, and on right-click copies an address or symbol cell into the presenter's search text.
 * The constructor wires the unload handler, sizes columns and limits how editing starts, and the
 * context-menu handler then walks the visual tree to find the clicked cell.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Xceed.Wpf.DataGrid;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

    public partial class RegisterDataGrid : DragableFromWorkspaceView
    {
        public RegisterDataGrid()
        {
            this.InitializeComponent();
            // Unloading reuses the apply handler, so an edit still open when the control leaves
            // the tree is ended rather than left pending.
            this.Unloaded += new System.Windows.RoutedEventHandler(this.ApplyCancelButtons_ApplyButtonClick);
            GridColumnResizeHelper helper = new GridColumnResizeHelper();
            List<int> arr = new List<int>() { 4 };
            helper.AjustColumnsSize(this.dataGrid, arr);
            // A first click only selects a cell; editing starts on the begin-edit command or a
            // click on the cell already current.
            this.dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
        }

        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var ew = (System.Windows.FrameworkElement)sender;
            if (ew != null && ew.ContextMenu != null)
            {
                // The menu's bindings resolve against the same presenter as the grid.
                ew.ContextMenu.DataContext = this.dataGrid.DataContext;
                ProgramWorkspacePresenter presenter = (ProgramWorkspacePresenter)this.dataGrid.DataContext;
                if (presenter != null)
                {
                    var sourceVisual = (System.Windows.DependencyObject)e.OriginalSource;

                    // Climbs from the clicked element to its enclosing DataCell; a click outside
                    // any cell reaches null and changes nothing.
                    while (sourceVisual != null && !(sourceVisual is Xceed.Wpf.DataGrid.DataCell))
                    {
                        sourceVisual = VisualTreeHelper.GetParent(sourceVisual);
                    }
                    if (sourceVisual != null)
                    {
                        Xceed.Wpf.DataGrid.DataCell dt = sourceVisual as Xceed.Wpf.DataGrid.DataCell;
                        // Only these two columns feed the search, so right-clicking a Symbol cell
                        // sets SearchText to that cell's content, with null content becoming an
                        // empty string.
                        if (dt.FieldName.Equals("BaseObject.Address") ||
                            dt.FieldName.Equals("Symbol"))
                        {
                           presenter.SearchText = Convert.ToString(dt.Content);
                        }
                    }
                }
            }
        }

        private void ApplyCancelButtons_ApplyButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // If committing throws, CancelEdit discards the edit so the handler itself does
                // not fail.
                this.dataGrid.EndEdit();
            }
            catch
            {
                this.dataGrid.CancelEdit();
            }
        }
    }
}
