/*
 * View for the motion-task PTO function block that hands its generated grid to the shared base.
 */
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Pto
{
    /// <summary>
    /// McMotionTaskPtoConfigurationView
    /// </summary>
    public partial class McMotionTaskPtoConfigurationView : FbConfigurationViewBase
    {
        public McMotionTaskPtoConfigurationView()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates the dataGrid field.
            InitializeDataGrid(dataGrid);
        }
    }
}
