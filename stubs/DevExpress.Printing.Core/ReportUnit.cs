// Stand-in for DevExpress printing's DevExpress.XtraReports.UI.ReportUnit: the unit of a report's
// measures.
namespace DevExpress.XtraReports.UI
{
    /// <summary>
    /// The unit of a report's page measures.
    /// </summary>
    public enum ReportUnit
    {
        HundredthsOfAnInch,
        TenthsOfAMillimeter,
        Pixels
    }
}
