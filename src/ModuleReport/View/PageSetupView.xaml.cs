/*
 * Code-behind for the page setup control; the constructor only loads the markup and adds no
 * further logic.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.View
{
    /// <summary>
    /// Class PageSetupView
    /// </summary>
    public partial class PageSetupView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PageSetupView"/> class.
        /// </summary>
        public PageSetupView()
        {
            this.InitializeComponent();
        }
    }
}
