using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// Interaction logic for SerialLineModbusConfiguration.xaml
    /// </summary>
    public partial class SerialLineModbusConfiguration : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SerialLineModbusConfiguration"/> class.
        /// </summary>
        public SerialLineModbusConfiguration()
        {
            this.InitializeComponent();
        }
    }
}
