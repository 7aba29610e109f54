using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// Interaction logic for EthernetIpConfiguration.xaml
    /// </summary>
    public partial class EthernetIpConfiguration : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetIpConfiguration"/> class.
        /// </summary>
        public EthernetIpConfiguration()
        {
            this.InitializeComponent();
        }
    }
}
