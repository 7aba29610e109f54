using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// Interaction logic for SerialLineDisplayConfiguration.xaml
    /// </summary>
    public partial class SerialLineDisplayConfiguration : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SerialLineDisplayConfiguration"/> class.
        /// </summary>
        public SerialLineDisplayConfiguration()
        {
            this.InitializeComponent();
        }
    }
}
