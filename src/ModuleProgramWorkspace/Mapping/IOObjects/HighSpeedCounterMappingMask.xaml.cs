/*
 * Shows counter I/O objects in a draggable mapping grid with one-click editing. Right-clicking an
 * address or symbol cell copies that cell's value into the presenter's SearchText before the
 * context menu appears. The menu is given the grid's presenter as its DataContext, so its bindings
 * resolve against the same object the grid shows.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Xceed.Wpf.DataGrid;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.IOObjects
{
    /// <summary>
    /// Interaction logic for HighSpeedCounterMappingMask.xaml
    /// </summary>
    public partial class HighSpeedCounterMappingMask : DragableFromWorkspaceView
    {
        public HighSpeedCounterMappingMask()
        {
            InitializeComponent();

            // Change the width of the header column to fit longest value
            var resizeHelper = new GridColumnResizeHelper();
            resizeHelper.AjustColumnsSize(dataGrid, new List<int> { 7 });

            // Allow one-click editing
            dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
        }

        /// <summary>
        /// Runs from the TextBlock templates of the address and symbol columns. The grid's
        /// DataContext must be a ProgramWorkspacePresenter or null, because any other type makes
        /// the cast throw.
        /// </summary>
        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            FrameworkElement element = (FrameworkElement)sender;
            if (element != null && element.ContextMenu != null)
            {
                // Let the ContextMenu have the same data context as the Grid it is showing up from
                element.ContextMenu.DataContext = dataGrid.DataContext;
                
                ProgramWorkspacePresenter presenter = (ProgramWorkspacePresenter)dataGrid.DataContext;
                if (presenter != null)
                {
                    // Get Cell
                    DependencyObject dependencyObject = (DependencyObject)e.OriginalSource;
                    while (dependencyObject != null && !(dependencyObject is DataCell))
                    {
                        dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
                    }

                    if (dependencyObject != null)
                    {
                        DataCell dataCell = dependencyObject as DataCell;
                        // Field names are compared exactly, so a renamed binding path stops the
                        // copy. Convert.ToString turns non-string cell content into text.
                        if (dataCell.FieldName.Equals("BaseObject.Address") || dataCell.FieldName.Equals("Symbol"))
                        {
                            // Copy cell text into the Location TextBox
                            presenter.SearchText = System.Convert.ToString(dataCell.Content);
                        }
                    }
                }
            }
        }
    }
}
