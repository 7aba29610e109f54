/*
 * Code-behind for the drum function-block grid, a drag source from the workspace view. Besides the
 * same edit-trigger setup, Unloaded commit-or-cancel and context-menu search handling as the
 * counter grid, it opens the drum assistant. That is a modal popup that shares this grid's
 * presenter, so the assistant edits the presenter's selected drum directly. The dialog blocks
 * until the assistant's own buttons, or any other close, end it.
 */
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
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
using Xceed.Wpf.DataGrid;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    /// <summary>
    /// Drum datagrid
    /// </summary>
    public partial class DrumDataGrid : DragableFromWorkspaceView
    {
        /// <summary>
        /// Drum datagrid
        /// </summary>
        public DrumDataGrid()
        {
            InitializeComponent();
            // An open cell edit is committed, or cancelled if committing throws, whenever the grid
            // is unloaded.
            Unloaded += this.ApplyCancelButtons_ApplyButtonClick;
            GridColumnResizeHelper gridResizeHelper = new GridColumnResizeHelper();
            // Passes column list { 4 } to the resize helper. The counter grid passes { 5 }.
            gridResizeHelper.AjustColumnsSize(dataGrid, new List<int> { 4 });
            // A first click selects a cell, and a click on the current cell or the begin-edit
            // command starts editing.
            dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
        }

        /// <summary>
        /// Call assistant view and communicate between it and the drum view model.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">routed event args</param>
        private void OnAssistantButtonClick(object sender, RoutedEventArgs e)
        {
            // The assistant only opens when a drum is selected. Without a presenter or a selected
            // drum, the click does nothing.
            var presenter = (ProgramWorkspacePresenter)mainGrid.DataContext;
            if (presenter != null && presenter.SelectedDrumVm != null)
            {

                // A fixed 690 by 670 borderless window, centred on the main window. The title
                // fills the localized assistant label with the selected drum's index.
                PopupWindows window = new PopupWindows
                {
                    Owner = Application.Current.MainWindow,
                    WindowStyle = WindowStyle.None,
                    Height = 670,
                    Width = 690,
                    ResizeMode = ResizeMode.NoResize,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Title = string.Format(JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.lblDrumAssistant,
                    ((DataConfigurationViewModelBase)presenter.SelectedDrumVm).BaseObject.Index)
                };

                // The popup is passed as the assistant's owner so the assistant's buttons and
                // close handling act on this window. It gets the same DataContext, so both views
                // work on one presenter.
                window.PopupContent = new DrumAssistant(window) { DataContext = mainGrid.DataContext };
                // Makes F1 in the popup open help.
                new HelpSubscriptionHelper(window).SubscribeF1ToHelp();
                // Modal. This handler does not return until the assistant window closes.
                window.ShowDialog();
            }
        }

        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var rightMenu = (FrameworkElement)sender;
            if (rightMenu != null && rightMenu.ContextMenu != null)
            {
                // The context menu sits outside the visual tree, so it is given the presenter
                // explicitly for its bindings.
                rightMenu.ContextMenu.DataContext = dataGrid.DataContext;
                ProgramWorkspacePresenter workspacePresenter = (ProgramWorkspacePresenter)dataGrid.DataContext;
                if (workspacePresenter != null)
                {
                    DependencyObject dep = (DependencyObject)e.OriginalSource;
                    // Walks up the visual tree from the clicked element to the nearest DataCell.
                    // It stops at null when the click was outside any cell.
                    while ((dep != null) && !(dep is DataCell))
                    {
                        dep = VisualTreeHelper.GetParent(dep);
                    }
                    if ((dep != null))
                    {
                        DataCell cell = dep as DataCell;
                        // Only the address and symbol fields set SearchText. Null cell content
                        // becomes an empty string, and other fields leave the search unchanged.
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
                // EndEdit commits the current row edit. If it throws, CancelEdit reverts the row
                // so the grid is not left in edit mode.
                dataGrid.EndEdit();
            }
            catch
            {
                dataGrid.CancelEdit();
            }
        }
    }
}
