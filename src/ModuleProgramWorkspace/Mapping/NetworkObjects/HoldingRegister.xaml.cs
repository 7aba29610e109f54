/*
 * Code-behind for the holding-register mapping grid. The constructor sizes the grid's columns
 * through a resize helper and sets how editing starts. A context-menu handler points the menu at
 * the grid's presenter and, when the click lands in an address or symbol cell, copies that cell's
 * content into the presenter's search text.
 */
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.NetworkObjects
{
	/// <summary>
	/// Interaction logic for HoldingRegister.xaml
	/// </summary>
	public partial class HoldingRegister
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HoldingRegister"/> class.
		/// </summary>
		public HoldingRegister()
		{
			//Init component
			InitializeComponent();

            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(this.dataGrid, new List<int> { 3 });
            // Editing starts only from the begin-edit command or a click on the cell that is
            // already current, so the first click on a cell just selects it.
            this.dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
		}

        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            FrameworkElement menu = (FrameworkElement)sender;
            if (menu != null && menu.ContextMenu != null)
            {
                // Gives the menu the grid's presenter as its binding source, since a context menu
                // does not sit in the grid's visual tree.
                menu.ContextMenu.DataContext = this.dataGrid.DataContext;

                ProgramWorkspacePresenter programWorkspacePresenter = this.dataGrid.DataContext as ProgramWorkspacePresenter;
                if (programWorkspacePresenter != null)
                {
                    // Climbs from the clicked element to its enclosing DataCell; a click outside
                    // any cell, such as on a header, runs past the tree root and leaves parent
                    // null.
                    DependencyObject parent = (DependencyObject)e.OriginalSource;
                    while (parent != null && !(parent is DataCell))
                    {
                        parent = VisualTreeHelper.GetParent(parent);
                    }
                    if (parent != null)
                    {
                        DataCell dataCell = parent as DataCell;
                        if ((dataCell.FieldName.Equals("BaseObject.Address")) || (dataCell.FieldName.Equals("Symbol")))
                        {
                            programWorkspacePresenter.SearchText = Convert.ToString(dataCell.Content);
                        }
                    }
                }
            }
        }
	}
}
