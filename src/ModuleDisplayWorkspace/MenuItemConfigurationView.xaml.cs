namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    /// <summary>
    /// The lines of a menu page (the items selector's menu slot).
    /// </summary>
    public partial class MenuItemConfigurationView : System.Windows.Controls.UserControl
    {
        public MenuItemConfigurationView()
        {
            InitializeComponent();
        }
    }
}
