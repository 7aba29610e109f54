/*
 * Code-behind for a view built around an Xceed DataGrid. The constructor sets column sizing and
 * edit triggers, and hooks Unloaded so that leaving the view finishes any pending cell edit. The
 * context-menu handler gives the menu the grid's presenter. When the right-clicked cell is in the
 * BaseObject.Address column, it copies that cell's content into the presenter's SearchText.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    using System.Diagnostics.CodeAnalysis;

    using JaldeMex.Automation.SoMachineBasic.UI.Controls;

    /// <summary>
    /// Implements the ScheduleBlockDataGrid.
    /// </summary>
    public partial class ScheduleBlockDataGrid
    {
               

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduleBlockDataGrid" /> class.
        /// </summary>
        public ScheduleBlockDataGrid()
        {
            this.InitializeComponent();
             // Unloaded reuses the apply-button handler, so unloading the view commits a cell edit
             // in progress, or cancels it if committing throws.
             this.Unloaded += (this.ApplyCancelButtons_ApplyButtonClick);
            var gridcolumRe = new GridColumnResizeHelper();
            // These numbers go unchanged to the resize helper along with the grid; IoObjectsView
            // passes only 3 to the same helper.
            var gridwidth = new List<int> { 4, 5, 6, 7, 8, 9,17 };
            gridcolumRe.AjustColumnsSize(this.dataGrid, gridwidth);
            // Editing starts only through the begin-edit command or a click on the cell that is
            // already current.
            this.dataGrid.EditTriggers = Xceed.Wpf.DataGrid.EditTriggers.BeginEditCommand | Xceed.Wpf.DataGrid.EditTriggers.ClickOnCurrentCell;
        }


        #endregion

        #region Methods

        /// <summary>
        /// Handles the event when a context menu is about to be displayed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Only a FrameworkElement sender that has a context menu is handled; anything else
            // leaves the menu and SearchText as they are.
            var controlSender = sender as FrameworkElement;

            if (controlSender != null && controlSender.ContextMenu != null)
            {
                ((ContextMenu)controlSender.ContextMenu).DataContext = ((FrameworkElement)this.dataGrid).DataContext;

                // A direct cast: a DataContext of another type throws InvalidCastException here,
                // while null passes through and stops the handler below.
                var datacontext = (ProgramWorkspacePresenter)((FrameworkElement)this.dataGrid).DataContext;

                if (datacontext != null)
                {
                    // Climb the visual tree from the clicked element until a DataCell is found or
                    // the root is passed. For example, a click on text inside an address cell
                    // reaches that cell.
                    DependencyObject dependencyObject = e.OriginalSource as DependencyObject;
                    while (dependencyObject != null && (!(dependencyObject is Xceed.Wpf.DataGrid.DataCell)))
                    {
                        dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
                    }

                    if (dependencyObject != null)
                    {
                        Xceed.Wpf.DataGrid.DataCell datacelleamefocus = dependencyObject as Xceed.Wpf.DataGrid.DataCell;
                        // Only the address column sets SearchText; right-clicks on other cells
                        // leave it unchanged.
                        if (datacelleamefocus.FieldName.Equals("BaseObject.Address"))
                        {
                            datacontext.SearchText = Convert.ToString(datacelleamefocus.Content);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the <see cref="ApplyCancelButtons.ApplyButtonClick"/> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            // EndEdit can throw, for instance when the edited value is rejected.
            try
            {
                this.dataGrid.EndEdit();
            }
            catch
            {
                // Any failure drops the pending edit instead, so the grid does not stay in edit
                // mode; the exception itself is not rethrown.
                this.dataGrid.CancelEdit();
            }
        }



        #endregion
    }
}
