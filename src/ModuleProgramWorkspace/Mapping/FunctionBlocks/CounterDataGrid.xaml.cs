/*
 * Code-behind for the counter function-block grid, a drag source from the workspace view. The
 * constructor sets column sizing and edit triggers on the Xceed grid. It also hooks Unloaded, so
 * that an open cell edit is committed, or cancelled if committing throws, when the control leaves
 * the tree. On right-click, the handler gives the context menu the grid's presenter. If the click
 * was on an Address or Symbol cell, it copies that cell's content into the presenter's SearchText.
 */
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using System.Collections.Generic;
using Xceed.Wpf.DataGrid;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;
using System;
using JaldeMex.Automation.SoMachineBasic.Business.Services.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using System.Windows.Threading;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors;
using System.Windows.Controls.Primitives;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    /// <summary>
    /// Logique d'interaction pour CounterDataGrid.xaml
    /// </summary>
    public partial class CounterDataGrid : DragableFromWorkspaceView
    {
        /// <summary>
        /// Counter datagrid
        /// </summary>
        public CounterDataGrid()
        {
            InitializeComponent();
            // Unloaded reuses the commit-or-cancel handler, so an edit still in progress is
            // settled before the view goes away.
            Unloaded += this.ApplyCancelButtons_ApplyButtonClick;
            GridColumnResizeHelper gridResizeHelper = new GridColumnResizeHelper();
            // Passes the grid and the column list { 5 } to the resize helper. The drum grid passes
            // { 4 }.
            gridResizeHelper.AjustColumnsSize(dataGrid, new List<int> { 5 });
            // Editing starts only through the begin-edit command or a click on the cell that is
            // already current, so the first click on a cell only selects it.
            dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
        }

        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var rightMenu = (FrameworkElement)sender;
            if (rightMenu != null && rightMenu.ContextMenu != null)
            {
                // A ContextMenu is not part of the grid's visual tree, so it does not inherit
                // DataContext. Its bindings need the presenter set here before the menu opens.
                rightMenu.ContextMenu.DataContext = dataGrid.DataContext;
                ProgramWorkspacePresenter workspacePresenter = (ProgramWorkspacePresenter)dataGrid.DataContext;
                if (workspacePresenter != null)
                {
                    DependencyObject dep = (DependencyObject)e.OriginalSource;
                    // Climbs from the element that was clicked, such as a TextBlock inside a cell,
                    // up to the nearest DataCell. If the click was not inside a cell, dep ends as
                    // null.
                    while ((dep != null) && !(dep is DataCell))
                    {
                        dep = VisualTreeHelper.GetParent(dep);
                    }
                    if ((dep != null))
                    {
                        DataCell cell = dep as DataCell;
                        // Only the address and symbol columns feed the search. Convert.ToString
                        // turns null content into an empty string. A click outside a cell leaves
                        // SearchText as it was.
                        if (cell.FieldName.Equals("BaseObject.Address") || cell.FieldName.Equals("Symbol"))
                            workspacePresenter.SearchText = Convert.ToString(cell.Content);
                    }
                }
            }
        }

        //Commit or cancel when click the apply button
        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // If EndEdit throws, for example on a value the row rejects, the edit is dropped
                // rather than left open.
                dataGrid.EndEdit();
            }
            catch
            {
                dataGrid.CancelEdit();
            }
        }
    }
}
