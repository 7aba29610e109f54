/*
 * Builds one block's parameter panel. The constructor loads the XAML layout, passes the resulting
 * grid to the base class for setup, and then sizes its columns. Context-menu and apply/cancel
 * events go to the handlers named in the XAML.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Pto
{
    /// <summary>
    /// Interaction logic for McReadActualPositionPtoConfigurationView.xaml
    /// </summary>
    public partial class McReadActualPositionPtoConfigurationView : FbConfigurationViewBase
    {
        public McReadActualPositionPtoConfigurationView()
        {
            InitializeComponent();

            // This must follow InitializeComponent, because that call is what assigns the dataGrid
            // field from the XAML.
            InitializeDataGrid(dataGrid);

            GridColumnResizeHelper resizeHelper = new GridColumnResizeHelper();
            resizeHelper.AjustColumnsSize(this.dataGrid, new List<int>() { 4 });
        }
    }
}
