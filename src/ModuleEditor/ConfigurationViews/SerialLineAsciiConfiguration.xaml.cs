using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// Interaction logic for SerialLineAsciiConfiguration.xaml
    /// </summary>
    public partial class SerialLineAsciiConfiguration : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SerialLineAsciiConfiguration"/> class.
        /// </summary>
        public SerialLineAsciiConfiguration()
        {
            this.InitializeComponent();
        }
    }
}
