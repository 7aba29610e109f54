using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings.Views
{
    public partial class LadderEditorSettingsView : UserControl
    {

        public LadderEditorSettingsView()
        {
            InitializeComponent();
        }
    }
}
