/*
 * Backs a data grid of Grafcet steps with the same column sizing, single-click editing and
 * context-menu search as the other mapping grids. When the view is unloaded it commits any edit
 * still in progress, and if committing throws it cancels the edit.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.SimpleObjects
{
    public partial class GrafcetStepDataGrid
    {
        public GrafcetStepDataGrid()
        {
            InitializeComponent();
            // This handler is attached to Unloaded, so a cell edit still open when the view goes
            // away is committed or cancelled rather than left pending.
            Unloaded += ApplyCancelButtons_ApplyButtonClick;
            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(dataGrid, new List<int> { 3 });
            dataGrid.EditTriggers = Xceed.Wpf.DataGrid.EditTriggers.SingleClick;
        }

        private void OnContextMenuOpening(object sender, global::System.Windows.Controls.ContextMenuEventArgs e)
        {
            var cms = (FrameworkElement)sender;
            if (cms != null && cms.ContextMenu != null)
            {
                // The menu sits outside the visual tree, so it receives the grid's DataContext by
                // hand.
                cms.ContextMenu.DataContext = dataGrid.DataContext;

                var pvm = dataGrid.DataContext as ProgramWorkspacePresenter;
                if (pvm != null)
                {
                    var d = (DependencyObject)e.OriginalSource;

                    // Climbs from the clicked element to its enclosing DataCell, ending at null
                    // when the click was not inside a cell.
                    while (d != null && !(d is DataCell))
                    {
                        d = global::System.Windows.Media.VisualTreeHelper.GetParent(d);
                    }

                    if (d != null)
                    {
                        var cell = d as DataCell;
                        // Right-clicking an address or symbol cell puts that cell's text into the
                        // presenter's search box.
                        if (cell.FieldName.Equals("BaseObject.Address") || cell.FieldName.Equals("Symbol"))
                        {
                            pvm.SearchText = Convert.ToString(cell.Content);

                        }
                    }
                }
            }
        }

        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Commits the pending edit before the grid leaves the tree.
                dataGrid.EndEdit();
            }
            catch
            {
                // Any exception from committing is swallowed and the edit is cancelled, so
                // unloading never fails and the uncommitted change is discarded.
                dataGrid.CancelEdit();
            }
        }
    }
}
