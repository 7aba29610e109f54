namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport
{
    /// <summary>
    /// A report line placed on a page; measures in hundredths of an inch from the paper's corner.
    /// </summary>
    public class PlacedReportLine
    {
        /// <summary>Gets or sets the line.</summary>
        public ReportLine Line { get; set; }

        /// <summary>Gets or sets the left edge.</summary>
        public double Left { get; set; }

        /// <summary>Gets or sets the top edge.</summary>
        public double Top { get; set; }

        /// <summary>Gets or sets the width.</summary>
        public double Width { get; set; }

        /// <summary>Gets or sets the height.</summary>
        public double Height { get; set; }
    }
}
