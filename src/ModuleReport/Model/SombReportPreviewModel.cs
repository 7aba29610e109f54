using DevExpress.Xpf.Printing;
using JaldeMex.Automation.SoMachineBasic.ReportTool;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Model
{
    /// <summary>
    /// The preview model of the project's report.
    /// </summary>
    public class SombReportPreviewModel : XtraReportPreviewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SombReportPreviewModel"/> class.
        /// </summary>
        public SombReportPreviewModel(SombReport report)
            : base(report)
        {
        }
    }
}
