/*
 * Code-behind for the input-register mapping grid. It shares the column sizing and edit triggers
 * of the holding-register grid, and it also keeps the fallback column's title in step with the
 * project's CPU behavior. That title is set at construction and on each load, and, while loaded,
 * again whenever MaintainOnFallback changes. A context-menu handler binds the menu to the grid's presenter and
 * copies the content of a right-clicked address or symbol cell into its search text.
 */
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.NetworkObjects;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.NetworkObjects
{
	/// <summary>
	/// Interaction logic for InputRegister.xaml
	/// </summary>
	public partial class InputRegister
	{
		/// <summary>
		/// Initializes a new instance of the InputRegister class.
		/// </summary>
		public InputRegister()
		{
			//Init component
			InitializeComponent();

            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(this.dataGrid, new List<int> { 4 });
            this.dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;

			CpuBehaviorConfiguration cpuBehaviorConfiguration = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior;
			// The handler ignores every other property change on the CPU behavior configuration,
			// so only the maintain-on-fallback switch retitles the column.
			PropertyChangedEventHandler cpuBehaviorChangedHandler = (s, e) =>
			{
				if ( e.PropertyName == "MaintainOnFallback" )
				{
					this.UpdateFallbackColumnTitle();
				}
			};
			this.Loaded += (s, e) =>
			{
				cpuBehaviorConfiguration.PropertyChanged -= cpuBehaviorChangedHandler;
				cpuBehaviorConfiguration.PropertyChanged += cpuBehaviorChangedHandler;
				this.UpdateFallbackColumnTitle();
			};
			this.Unloaded += (s, e) => cpuBehaviorConfiguration.PropertyChanged -= cpuBehaviorChangedHandler;
			// Sets the title from the current setting, because the handler above runs only on
			// later changes.
			this.UpdateFallbackColumnTitle();
		}

		/// <summary>
		/// Update fallback column title.
		/// </summary>
		private void UpdateFallbackColumnTitle()
		{
			// For example, with MaintainOnFallback true the column shows the maintain-value
			// header; with false it shows the network-object fallback header.
			this.dataGrid.Columns["FallbackValue"].Title = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior.MaintainOnFallback
				                                               ? LocalizationResources.headerMaintainValue
				                                               : LocalizationResources.headerNetworkObjectFallBack;
		}

        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            FrameworkElement menu = (FrameworkElement)sender;
            if (menu != null && menu.ContextMenu != null)
            {
                menu.ContextMenu.DataContext = this.dataGrid.DataContext;

                // A direct cast throws if the DataContext is of another type, so the null check
                // below only skips an unset DataContext.
                ProgramWorkspacePresenter programWorkspacePresenter = (ProgramWorkspacePresenter)this.dataGrid.DataContext;
                if (programWorkspacePresenter != null)
                {
                    DependencyObject parent = (DependencyObject)e.OriginalSource;
                    while (parent != null && !(parent is DataCell))
                    {
                        parent = VisualTreeHelper.GetParent(parent);
                    }
                    if (parent != null)
                    {
                        DataCell dataCell = parent as DataCell;
                        // Only address and symbol cells feed the search; right-clicking any other
                        // cell still opens the menu but leaves the search text unchanged.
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
