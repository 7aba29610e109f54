/*
 * The constructor runs three steps in a fixed order so that each finds what the previous one
 * created: the layout, then the grid setup, then column sizing.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Pto
{
    /// <summary>
    /// Interaction logic for McStopPtoConfigurationView.xaml
    /// </summary>
    public partial class McStopPtoConfigurationView : FbConfigurationViewBase
    {
        public McStopPtoConfigurationView()
        {
            InitializeComponent();

            InitializeDataGrid(dataGrid);

            GridColumnResizeHelper resizeHelper = new GridColumnResizeHelper();
            // This is the same sizing call as in the sibling panels; only the single list value, 6
            // here, differs between them.
            resizeHelper.AjustColumnsSize(this.dataGrid, new List<int>() { 6 });
        }
    }
}
