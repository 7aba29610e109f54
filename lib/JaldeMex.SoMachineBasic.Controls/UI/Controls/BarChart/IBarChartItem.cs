using System.Windows.Media;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.BarChart
{
    /// <summary>
    /// A part of a bar chart: its share of the bar, in percent, and its colors.
    /// </summary>
    public interface IBarChartItem
    {
        double Percentage { get; set; }

        Brush BackgroundColor { get; set; }

        Brush TextColor { get; set; }
    }
}
