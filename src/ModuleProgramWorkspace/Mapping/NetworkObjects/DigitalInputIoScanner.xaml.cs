/*
 * Code-behind for the digital input scanner grid that sets up column sizing and single-click
 * editing. When a context menu opens, it also copies the right-clicked address or symbol into the
 * presenter's search text.
 */
#define CODE_ANALYSIS
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.NetworkObjects
{
    /// <summary>
    /// Interaction logic for DigitalInputIoScanner.xaml
    /// </summary>
    public partial class DigitalInputIoScanner
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DigitalInputIoScanner"/> class.
        /// </summary>
        public DigitalInputIoScanner()
        {
            InitializeComponent();
            // The resize helper is handed the grid and a list holding a single value, and editing
            // then starts on the first click in a cell.
            var wHelper = new GridColumnResizeHelper();
            wHelper.AjustColumnsSize(dataGrid,
                                     new System.Collections.Generic.List<int>
                                     	{
                                     		4
                                     	});
            dataGrid.EditTriggers = EditTriggers.SingleClick;
        } 
        #endregion
        
        #region Event handlers
        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // The menu shares the grid's data context, so its bindings reach the same presenter as
            // the grid.
            var control = (FrameworkElement)sender;
            if (control != null && control.ContextMenu != null)
            {
                control.ContextMenu.DataContext = dataGrid.DataContext;

                var vPresenter = dataGrid.DataContext as ProgramWorkspacePresenter;
                if (vPresenter != null)
                {
                    DependencyObject rowOriginalSource = e.OriginalSource as DependencyObject;
                    // The event source is usually an inner element of a cell, so the walk climbs
                    // the visual tree until it reaches the enclosing DataCell or runs out of
                    // parents.
                    while (rowOriginalSource != null && !(rowOriginalSource is DataCell))
                    {
                        rowOriginalSource = VisualTreeHelper.GetParent(rowOriginalSource);
                    }

                    // A null result means the click was outside any cell, such as on a header, and
                    // the search text is left as it was.
                    if (rowOriginalSource != null)
                    {
                        var clickedCell = rowOriginalSource as DataCell;
                        // Only the address and symbol columns feed the search, and the cell's
                        // content is converted to its string form.
                        if (clickedCell.FieldName.Equals("BaseObject.Address") || clickedCell.FieldName.Equals("Symbol"))
                        {
                            vPresenter.SearchText = (string)Convert.ToString(clickedCell.Content);
                        }
                    }
                }
            }
        }  
        #endregion

    }
}
