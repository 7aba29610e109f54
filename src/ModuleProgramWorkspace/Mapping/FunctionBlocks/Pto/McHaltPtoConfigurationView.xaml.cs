/*
 * The constructor follows the same fixed order as the other panels: load the layout, set up the
 * grid through the base class, then size the columns with a one-item list holding 7.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Pto
{
    /// <summary>
    /// Interaction logic for McHaltPtoConfigurationView.xaml
    /// </summary>
    public partial class McHaltPtoConfigurationView : FbConfigurationViewBase
    {
        public McHaltPtoConfigurationView()
        {
            InitializeComponent();

            InitializeDataGrid(dataGrid);

            // The helper is a local created fresh for each view and is not kept after construction
            // ends.
            GridColumnResizeHelper resizeHelper = new GridColumnResizeHelper();
            resizeHelper.AjustColumnsSize(this.dataGrid, new List<int>() { 7 });
        }
    }
}
