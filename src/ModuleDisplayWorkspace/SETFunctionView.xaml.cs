/*
 * Code-behind for the set function form; its markup is an empty grid, so the constructor only
 * loads that layout and adds no behavior.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SETFunctionView.xaml
    /// </summary>
    public partial class SETFunctionView
    {
        public SETFunctionView()
        {
            this.InitializeComponent();
        }
    }
}
