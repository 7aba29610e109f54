/*
 * Shows the grid for a remote variable read/write block. After the markup loads, the base class
 * sets up the grid and the column sizing helper is applied to it once. This view does no data
 * context handling of its own.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Com
{
    /// <summary>
    /// Interaction logic for WriteReadVarBasicConfigurationView.xaml
    /// </summary>
    public partial class WriteReadVarBasicConfigurationView : FbConfigurationViewBase
    {
        public WriteReadVarBasicConfigurationView()
        {
            InitializeComponent();
            InitializeDataGrid(dataGrid);

            GridColumnResizeHelper resizeHelper = new GridColumnResizeHelper();
            // Runs once, in the constructor, and passes the list to AjustColumnsSize unchanged.
            resizeHelper.AjustColumnsSize(dataGrid, new List<int> { 2, 5, 6, 13});
        }
    }
}
