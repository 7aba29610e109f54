/*
 * Loads the configuration settings page from its markup and adds no behaviour of its own.
 */
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings.Views
{
    public partial class ConfigurationSettingsView : UserControl
    {

        public ConfigurationSettingsView()
        {
            InitializeComponent();
        }
    }
}
