/*
 * The constructor wires the panel: the XAML creates the grid and the buttons, the base class
 * prepares the grid, and the column sizing runs last with the value 5.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Pto
{
    /// <summary>
    /// Interaction logic for McSetPositionPtoConfigurationView.xaml
    /// </summary>
    public partial class McSetPositionPtoConfigurationView : FbConfigurationViewBase
    {
        public McSetPositionPtoConfigurationView()
        {
            // This creates the named elements, including dataGrid, and attaches the XAML's
            // context-menu and apply/cancel handlers; the steps below depend on it.
            InitializeComponent();

            InitializeDataGrid(dataGrid);

            GridColumnResizeHelper resizeHelper = new GridColumnResizeHelper();
            resizeHelper.AjustColumnsSize(this.dataGrid, new List<int>() { 5 });
        }
    }
}
