/*
 * Code-behind for a user control whose constructor only loads its markup; it holds no state or
 * logic of its own.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.View
{
    /// <summary>
    /// Class SubReportBooleanConfigurationView
    /// </summary>
    public partial class SubReportBooleanConfigurationView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SubReportBooleanConfigurationView"/> class.
        /// </summary>
        public SubReportBooleanConfigurationView()
        {
            this.InitializeComponent();
        }
    }
}
