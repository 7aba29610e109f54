/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    public partial class EthernetConfiguration : UserControl
    {
        public EthernetConfiguration()
        {
            this.InitializeComponent();
        }
    }
}
