/*
 * Code-behind for the toggle function form, whose markup is an empty grid; construction only loads
 * it.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{

    /// <summary>
    /// Interaction logic for TOGGLEFunctionView.xaml
    /// </summary>
    public partial class TOGGLEFunctionView
    {
        public TOGGLEFunctionView()
        {
            this.InitializeComponent();
        }
    }
}
