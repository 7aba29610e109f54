using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// Interaction logic for SerialLineIoScannerConfiguration.xaml
    /// </summary>
    public partial class SerialLineIoScannerConfiguration : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SerialLineIoScannerConfiguration"/> class.
        /// </summary>
        public SerialLineIoScannerConfiguration()
        {
            this.InitializeComponent();
        }
    }
}
