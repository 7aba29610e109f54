namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace
{
    using System.Windows.Controls;

    /// <summary>
    /// ExportTraceDataView
    /// </summary>
    public partial class ExportTraceDataView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportTraceDataView"/> class.
        /// </summary>
        public ExportTraceDataView()
        {
            this.InitializeComponent();
        }
    }
}
