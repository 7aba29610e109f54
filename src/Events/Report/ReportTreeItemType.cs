/*
 * Enumerates report item kinds; None is first, so it is the default zero value.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Report
{
    public enum ReportTreeItemType
    {
        None,
        PageInformations,
        SubReportConfiguration,
        BooleanParameterConfiguration
    }
}
