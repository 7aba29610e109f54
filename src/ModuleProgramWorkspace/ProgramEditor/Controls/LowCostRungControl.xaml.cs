/*
 * Code-behind for a WPF user control whose layout lives in its XAML.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for LowCostRungControl.xaml
    /// </summary>
    public partial class LowCostRungControl : UserControl
    {
        public LowCostRungControl()
        {
            // Loads the XAML-defined content before use.
            this.InitializeComponent();
        }
    }
}
