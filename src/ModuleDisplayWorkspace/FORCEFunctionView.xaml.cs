/*
 * Code-behind for the force function form, which holds one variable text box; the constructor only
 * loads that markup.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for FORCEFunctionView.xaml
    /// </summary>
    public partial class FORCEFunctionView
    {
        public FORCEFunctionView()
        {
            this.InitializeComponent();
        }
    }
}
