/*
 * The constructor builds the panel by loading its layout, handing the grid to the base class, and
 * then sizing the columns. The list it passes holds 13, the largest value among these panels.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Pto
{
    /// <summary>
    /// Interaction logic for McHomePtoConfigurationView.xaml
    /// </summary>
    public partial class McHomePtoConfigurationView : FbConfigurationViewBase
    {
        public McHomePtoConfigurationView()
        {
            InitializeComponent();

            // The grid passed here is the instance just built from the XAML by
            // InitializeComponent, so this call cannot be moved above that line.
            InitializeDataGrid(dataGrid);

            GridColumnResizeHelper resizeHelper = new GridColumnResizeHelper();
            resizeHelper.AjustColumnsSize(this.dataGrid, new List<int>() { 13 });
        }
    }
}
