using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart.Visuals.RenderableSeries;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Pto
{
    /// <summary>
    /// The WPF side of the motion task tables assistant: it opens the assistant on the table's steps
    /// and draws their velocity profile on the assistant's chart, again at each change of a step.
    /// </summary>
    public static class MotionTaskTablesAssistantChart
    {
        /// <summary>
        /// Brings the assistant back to the table's steps and draws their profile on the chart; the
        /// assistant's edits are dropped when its window closes without a save.
        /// </summary>
        public static void InitializeAssistant(this MotionTaskTablesAssistantViewModel assistant, Window owner, SciChartSurface chart)
        {
            assistant.CleanCurrentViewModel();
            PropertyChangedEventHandler redraw = (s, e) =>
            {
                if (e.PropertyName == "ProfilePoints")
                {
                    Draw(assistant, chart);
                }
            };
            assistant.PropertyChanged += redraw;
            assistant.Steps.CollectionChanged += (s, e) => Draw(assistant, chart);
            if (owner != null)
            {
                owner.Closed += (s, e) => assistant.PropertyChanged -= redraw;
            }

            Draw(assistant, chart);
        }

        private static void Draw(MotionTaskTablesAssistantViewModel assistant, SciChartSurface chart)
        {
            var series = new XyDataSeries<double, double>();
            foreach (var point in assistant.ProfilePoints)
            {
                series.Append(point.Key, point.Value);
            }

            chart.SeriesSource = new[] { new ProfileSeries { DataSeries = series, RenderSeries = new FastLineRenderableSeries { SeriesColor = Colors.Blue } } };
        }

        private sealed class ProfileSeries : IChartSeriesViewModel
        {
            public IDataSeries DataSeries { get; set; }

            public IRenderableSeries RenderSeries { get; set; }
        }
    }
}
