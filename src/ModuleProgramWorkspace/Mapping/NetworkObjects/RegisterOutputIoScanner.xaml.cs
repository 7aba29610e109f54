/*
 * Backs a data grid of register outputs. The constructor sizes the columns, makes cells editable
 * on a single click and keeps the "FallbackValue" column header in step with the CPU behavior's
 * MaintainOnFallback flag. It does this by listening to PropertyChanged only between Loaded and
 * Unloaded. When the context menu opens, the menu gets the grid's DataContext, and a right-click
 * on an address or symbol cell copies that cell's text into the presenter's SearchText.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.NetworkObjects
{
    #region Class

    public partial class RegisterOutputIoScanner : DragableFromWorkspaceView
    {
        #region Constructors

        public RegisterOutputIoScanner()
        {
            InitializeComponent();

            var gridColumnResizeHelper = new Helpers.GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(dataGrid, new List<int> { 5 });
            dataGrid.EditTriggers = Xceed.Wpf.DataGrid.EditTriggers.SingleClick;

            // The configuration object is read once here, so the handlers attach to this instance,
            // while UpdateFallbackColumnTitle reads it again through the context on every call.
            CpuBehaviorConfiguration cpuBehaviorConfiguration =
                SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior;

            Loaded += (s, e) =>
                {
                    // Loaded can fire more than once in WPF, so the handler is removed before it
                    // is added, which keeps exactly one subscription.
                    cpuBehaviorConfiguration.PropertyChanged -= OnCpuBehaviorPropertyChanged;
                    cpuBehaviorConfiguration.PropertyChanged += OnCpuBehaviorPropertyChanged;
                    // Changes made while the view was unloaded went unobserved, so the title is
                    // refreshed on every load.
                    UpdateFallbackColumnTitle();
                };
            // Detaching on Unloaded stops the configuration object from calling into a view that
            // is no longer shown.
            Unloaded += (s, e) => cpuBehaviorConfiguration.PropertyChanged -= OnCpuBehaviorPropertyChanged;

            // Sets the header right away so it is correct even before the first Loaded event.
            UpdateFallbackColumnTitle();
        }

        #endregion

        private void UpdateFallbackColumnTitle()
        {
            // When MaintainOnFallback is true the header reads headerMaintainValue, otherwise
            // headerNetworkObjectFallBack.
            dataGrid.Columns["FallbackValue"].Title = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior.MaintainOnFallback ? LocalizationResources.headerMaintainValue : LocalizationResources.headerNetworkObjectFallBack;
        }

        private void OnCpuBehaviorPropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Other property changes on the configuration leave the header alone.
            if (e.PropertyName == "MaintainOnFallback") UpdateFallbackColumnTitle();
        }

        private void OnContextMenuOpening(object sender, global::System.Windows.Controls.ContextMenuEventArgs e)
        {
            var cms = (FrameworkElement)sender;
            if (cms != null && cms.ContextMenu != null) {
                // A context menu does not inherit the grid's DataContext, so it is copied
                // explicitly for the menu's bindings to reach the presenter.
                cms.ContextMenu.DataContext = dataGrid.DataContext;

                var pvm = dataGrid.DataContext as ProgramWorkspacePresenter;
                if (pvm != null) {

                    // Walks up the visual tree from the clicked element to the nearest DataCell; a
                    // click outside any cell reaches null and changes nothing.
                    var d = (DependencyObject)e.OriginalSource;

                    while (d != null && !(d is global::Xceed.Wpf.DataGrid.DataCell)) {
                        d = global::System.Windows.Media.VisualTreeHelper.GetParent(d);
                    }

                    if (d != null) {
                        var cell = d as global::Xceed.Wpf.DataGrid.DataCell;
                        // Only the address and symbol columns feed the search, and a null cell
                        // content becomes an empty string.
                        if (cell.FieldName.Equals("BaseObject.Address") || cell.FieldName.Equals("Symbol")) {
                            pvm.SearchText = Convert.ToString(cell.Content);

                        }
                    }
                }
            }
        }
    }
    #endregion
}
