/*
 * Shows the output assemblies in an Xceed grid that enters edit mode only on the edit command or a
 * click on the current cell. The title of the fallback column follows the project's CPU fallback
 * setting. While loaded it listens for changes to that setting, and it sets the title at
 * construction and on each load, so the first display is already correct. Right-clicking a cell walks up to its DataCell, and for
 * address or symbol cells it copies the cell text into the presenter's SearchText.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.NetworkObjects
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Entities;
    using Helpers;
    using Resources;
    using Xceed.Wpf.DataGrid;

    /// <summary>
    /// Interaction logic for OutputAssembly.xaml
    /// </summary>
    public partial class OutputAssembly : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OutputAssembly"/> class.
        /// </summary>
        public OutputAssembly()
        {
            InitializeComponent();

            // Resizes the width of the columns
            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(this.dataGrid, new List<int> { 4 });

            // Editing starts only on the edit command or a click on the current cell
            this.dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;

            var cpuBehavior = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior;
            System.ComponentModel.PropertyChangedEventHandler cpuBehaviorHandler = (s, e) =>
            {
                if (e.PropertyName == "MaintainOnFallback")
                {
                    UpdateFallbackColumnTitle();
                }
            };
            this.Loaded += (s, e) =>
            {
                cpuBehavior.PropertyChanged -= cpuBehaviorHandler;
                cpuBehavior.PropertyChanged += cpuBehaviorHandler;
                UpdateFallbackColumnTitle();
            };
            this.Unloaded += (s, e) => cpuBehavior.PropertyChanged -= cpuBehaviorHandler;
            // Sets the title for the current value, because the handler above only reacts to later
            // changes.
            UpdateFallbackColumnTitle();
        }

        private void UpdateFallbackColumnTitle()
        {
            // When MaintainOnFallback is true the column shows the maintain-value header,
            // otherwise the network-object fallback header; the column is found by its field name
            // FallbackValue.
            this.dataGrid.Columns["FallbackValue"].Title = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior.MaintainOnFallback ? LocalizationResources.headerMaintainValue : LocalizationResources.headerNetworkObjectFallBack;
        }

        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            FrameworkElement element = (FrameworkElement)sender;
            if (element != null && element.ContextMenu != null)
            {
                // A context menu sits outside the grid's visual tree and does not inherit its
                // DataContext, so it is given the presenter here before it opens.
                element.ContextMenu.DataContext = this.dataGrid.DataContext;

                ProgramWorkspacePresenter dataContext = (ProgramWorkspacePresenter)this.dataGrid.DataContext;

                if (dataContext != null)
                {
                    DependencyObject dep = (DependencyObject)e.OriginalSource;

                    // The original source is usually an element inside the cell template, so the
                    // walk climbs parents until it reaches the enclosing DataCell or runs out at
                    // null.
                    while ((dep != null) && !(dep is DataCell))
                    {
                        dep = VisualTreeHelper.GetParent(dep);
                    }

                    if (dep != null && dep is DataCell)
                    {
                        DataCell dataCell = dep as DataCell;
                        // Only address and symbol cells feed the search; a right-click on any
                        // other column leaves SearchText as it was.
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
