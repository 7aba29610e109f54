using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport
{
    /// <summary>
    /// One page of a laid out report.
    /// </summary>
    public class ReportPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportPage"/> class.
        /// </summary>
        public ReportPage(int index)
        {
            this.Index = index;
            this.Lines = new List<PlacedReportLine>();
        }

        /// <summary>Gets the page's index, 0 for the first.</summary>
        public int Index { get; private set; }

        /// <summary>Gets the lines placed on the page.</summary>
        public List<PlacedReportLine> Lines { get; private set; }
    }
}
