/*
 * Code-behind for the pulse-output power block configuration grid: once the XAML is loaded, the
 * shared function-block base prepares the grid and a resize helper handles its column sizing.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Pto
{
    /// <summary>
    /// Interaction logic for McPowerPtoConfigurationView.xaml
    /// </summary>
    public partial class McPowerPtoConfigurationView : FbConfigurationViewBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="McPowerPtoConfigurationView"/> class.
        /// </summary>
        public McPowerPtoConfigurationView()
        {
            InitializeComponent();
            // Runs after InitializeComponent because dataGrid is only assigned once the XAML has
            // been loaded.
            InitializeDataGrid(this.dataGrid);
            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(this.dataGrid,
                new List<int> { 4 });
        }
    }
}
