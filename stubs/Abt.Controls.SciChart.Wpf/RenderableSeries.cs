// Stand-in for SciChart (Abt.Controls.SciChart.Visuals.RenderableSeries): how a series is drawn.
using System.Windows.Controls;
using System.Windows.Media;

namespace Abt.Controls.SciChart.Visuals.RenderableSeries
{
    /// <summary>How a series is drawn.</summary>
    public interface IRenderableSeries
    {
        Color SeriesColor { get; set; }
    }

    /// <summary>A series drawn as a line.</summary>
    public class FastLineRenderableSeries : IRenderableSeries
    {
        public Color SeriesColor { get; set; }

        public ControlTemplate RolloverMarkerTemplate { get; set; }
    }
}
