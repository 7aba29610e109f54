/*
 * The constructor sets up the panel in order: it loads the XAML layout, lets the base class
 * configure the grid, and sizes the columns using a list that contains 10.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Pto
{
    /// <summary>
    /// Interaction logic for McMoveAbsolutePtoConfigurationView.xaml
    /// </summary>
    public partial class McMoveAbsolutePtoConfigurationView : FbConfigurationViewBase
    {
        public McMoveAbsolutePtoConfigurationView()
        {
            InitializeComponent();

            InitializeDataGrid(dataGrid);

            GridColumnResizeHelper resizeHelper = new GridColumnResizeHelper();
            // The sizing runs last, after InitializeDataGrid has set up the grid; the helper
            // instance is discarded once the call returns.
            resizeHelper.AjustColumnsSize(this.dataGrid, new List<int>() { 10 });
        }
    }
}
