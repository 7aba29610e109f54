/*
 * Hosts an editable grid for fast counter mappings that can be dragged out of the workspace view.
 * The constructor widens column 7 and switches editing to a single click. Right-clicking a symbol
 * or address cell copies that cell's value into the workspace presenter's search text. Any edit
 * still open is committed when the control unloads, or dropped if the commit throws.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    /// <summary>
    /// Interaction logic for FastCounterDataGrid.xaml
    /// </summary>
    public partial class FastCounterDataGrid : DragableFromWorkspaceView
    {
        public FastCounterDataGrid()
        {
            InitializeComponent();
            // Unloading reuses the apply handler, so an edit still pending in the grid is closed
            // before the control leaves the tree.
            this.Unloaded += ApplyCancelButtons_ApplyButtonClick;

            var gridColumnResizeHelper = new GridColumnResizeHelper();

            // The helper receives a list with the single column index 7.
            var sizedColumnsList =
                new List<int>
                    {
                        7
                    };

            gridColumnResizeHelper.AjustColumnsSize(dataGrid, sizedColumnsList);
            // A single click enters edit mode, so a cell needs no second click before it can be
            // typed into.
            dataGrid.EditTriggers = Xceed.Wpf.DataGrid.EditTriggers.SingleClick;
        }

        /// <summary>
        /// Gives the context menu the grid's data context so its commands bind to the same
        /// presenter. It then finds the cell that was clicked and, for a symbol or address field,
        /// copies the cell's text into the presenter's search text.
        /// </summary>
        void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var currentElement = (FrameworkElement)sender;
            if (currentElement != null && currentElement.ContextMenu != null)
            {
                currentElement.ContextMenu.DataContext = dataGrid.DataContext;

                // This is a direct cast, so a non-null data context of another type throws here,
                // not in the null check below.
                var presenter = (ProgramWorkspacePresenter)dataGrid.DataContext;
                if (presenter != null)
                {
                    // The original source is usually a visual nested inside the cell, such as a
                    // text block. The walk up the tree stops at the first DataCell, or at null
                    // when the click fell outside every cell, such as on a header.
                    DependencyObject dep = (DependencyObject)e.OriginalSource;

                    // iteratively traverse the visual tree
                    while ((dep != null) && !(dep is Xceed.Wpf.DataGrid.DataCell))
                    {
                        dep = VisualTreeHelper.GetParent(dep);
                    }

                    if (dep != null)
                    {
                        var dataCell = dep as Xceed.Wpf.DataGrid.DataCell;

                        // Only the address and symbol columns feed the search; a right-click on
                        // any other column leaves SearchText unchanged.
                        var symbolField = dataCell.FieldName.Equals("BaseObject.Address") || dataCell.FieldName.Equals("Symbol");

                        if (symbolField)
                        {
                            // Convert.ToString turns null cell content into an empty string, which
                            // clears the search text.
                            presenter.SearchText = Convert.ToString(dataCell.Content);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Commits any edit still pending in the grid. If the commit throws, for example because
        /// the typed value fails validation, the edit is cancelled so the grid is not left in edit
        /// mode.
        /// </summary>
        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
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
}
