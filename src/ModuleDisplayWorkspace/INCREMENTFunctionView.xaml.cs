/*
 * Code-behind for the increment form (variable, step, minimum, maximum boxes); construction only
 * loads its markup.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{

    /// <summary>
    /// Interaction logic for INCREMENTFunctionView.xaml
    /// </summary>
    public partial class INCREMENTFunctionView
    {
        public INCREMENTFunctionView()
        {
            InitializeComponent();
        }
    }
}
