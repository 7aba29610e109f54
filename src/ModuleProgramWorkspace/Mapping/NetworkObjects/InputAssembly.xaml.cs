/*
 * Shows the input assemblies in an Xceed grid that enters edit mode only on the edit command or a
 * click on the current cell. Right-clicking a cell hands the presenter to the context menu. When
 * the cell holds an address or symbol, its text is copied into the presenter's SearchText so a
 * search starts from it.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.NetworkObjects
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Entities;
    using Helpers;
    using Xceed.Wpf.DataGrid;

    /// <summary>
    /// Interaction logic for InputAssembly.xaml
    /// </summary>
    public partial class InputAssembly : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InputAssembly"/> class.
        /// </summary>
        public InputAssembly()
        {
            this.InitializeComponent();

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
                // The menu lives in its own visual tree, so it gets the grid's presenter as its
                // DataContext explicitly.
                element.ContextMenu.DataContext = this.dataGrid.DataContext;

                ProgramWorkspacePresenter dataContext = (ProgramWorkspacePresenter)this.dataGrid.DataContext;

                if (dataContext != null)
                {
                    DependencyObject dep = (DependencyObject)e.OriginalSource;

                    // Climbs from the clicked element, often a child of the cell template, up to
                    // the enclosing DataCell; a click outside every cell ends at null and does
                    // nothing.
                    while ((dep != null) && !(dep is DataCell))
                    {
                        dep = VisualTreeHelper.GetParent(dep);
                    }

                    if (dep != null && dep is DataCell)
                    {
                        DataCell dataCell = dep as DataCell;
                        // Other columns are ignored, which leaves the current search untouched.
                        if (dataCell.FieldName.Equals("BaseObject.Address") || dataCell.FieldName.Equals("Symbol"))
                        {
                            dataContext.SearchText = System.Convert.ToString(dataCell.Content);
                        }
                    }
                }
            }
        }
    }
}
