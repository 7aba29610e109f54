/*
 * Base for function-block configuration views. It adds grid edit handling and context-menu wiring
 * on top of the drag-enabled view. A derived view must call InitializeDataGrid with its grid;
 * until then, EndEdit and the context-menu handler return early.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;
using DataCell = Xceed.Wpf.DataGrid.DataCell;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    /// <summary>
    /// Class view containing methods for the function blocks configuration views
    /// </summary>
    public abstract class FbConfigurationViewBase : DragableFromWorkspaceView
    {
        /// <summary>
        /// Set only through InitializeDataGrid.
        /// </summary>
        private GridControl DataGrid { get; set; }

        protected void InitializeDataGrid(GridControl dataGrid)
        {
            DataGrid = dataGrid;
        }

        #region Instance Methods

        #region Protected

        /// <summary>
        /// Apply and Cancel both call EndEdit, so Cancel also tries to commit a pending cell edit.
        /// </summary>
        protected virtual void OnApplyButtonClick(object sender, RoutedEventArgs e)
        {
            EndEdit();
        }

        protected virtual void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            EndEdit();
        }

        protected virtual void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (DataGrid == null)
            {
                return;
            }

            var contextMenuSource = (FrameworkElement)sender;
            if (contextMenuSource != null && contextMenuSource.ContextMenu != null)
            {
                // A context menu does not inherit the data context of its owner, so it is given
                // the grid's data context by hand.
                contextMenuSource.ContextMenu.DataContext = DataGrid.DataContext;

                // A direct cast: a data context of another type throws, and a null context skips
                // the search update.
                var programWorkspacePresenter = (ProgramWorkspacePresenter)DataGrid.DataContext;
                if (programWorkspacePresenter != null)
                {
                    var currentObject = (DependencyObject)e.OriginalSource;

                    // Unlike the drag walk, this loop has no Visual check before calling
                    // VisualTreeHelper.GetParent.
                    while (currentObject != null && !(currentObject is DataCell))
                    {
                        currentObject = VisualTreeHelper.GetParent(currentObject);
                    }

                    if (currentObject != null)
                    {
                        var dataCell = currentObject as DataCell;
                        // Exact field-name match. Right-clicking an address or symbol cell copies
                        // its content into the presenter's search text; other cells leave it
                        // unchanged.
                        if ((dataCell.FieldName).Equals("BaseObject.Address") || (dataCell.FieldName).Equals("Symbol"))
                        {
                            programWorkspacePresenter.SearchText = Convert.ToString(dataCell.Content);
                        }
                    }
                }
            }
        }

        protected virtual void EndEdit()
        {
            if (DataGrid == null)
            {
                return;
            }

            // If the commit throws for any reason, the pending edit is cancelled and its value is
            // discarded.
            try
            {
                DataGrid.EndEdit();
            }
            catch
            {
                DataGrid.CancelEdit();
            }
        }

        #endregion

        #endregion
    }
}
