/*
 * Code-behind for the PTO configuration view, a user control whose only logic is loading its
 * XAML-defined content in the constructor.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PtoConfigurationView.xaml
    /// </summary>
    public partial class PtoConfigurationView : UserControl
    {
        public PtoConfigurationView()
        {
            this.InitializeComponent();
        }
    }
}
