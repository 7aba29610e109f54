using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// View interface for the consumption information
    /// </summary>
    public partial class ConsumptionInformation : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConsumptionInformation"/> class.
        /// </summary>
        public ConsumptionInformation()
        {
            InitializeComponent();
        }
    }
}
