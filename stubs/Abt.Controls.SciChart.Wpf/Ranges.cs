// Stand-in for SciChart (Abt.Controls.SciChart): the ranges of an axis, the chart's automatic
// range modes and the view model of a chart series.
using System;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals.RenderableSeries;

namespace Abt.Controls.SciChart
{
    /// <summary>A range of an axis.</summary>
    public interface IRange
    {
        IComparable Min { get; }

        IComparable Max { get; }
    }

    /// <summary>A range of numbers.</summary>
    public class DoubleRange : IRange
    {
        public DoubleRange(double min, double max)
        {
            this.Min = min;
            this.Max = max;
        }

        public double Min { get; private set; }

        public double Max { get; private set; }

        /// <summary>Gets the width of the range.</summary>
        public double Diff
        {
            get { return this.Max - this.Min; }
        }

        IComparable IRange.Min
        {
            get { return this.Min; }
        }

        IComparable IRange.Max
        {
            get { return this.Max; }
        }
    }

    /// <summary>A range of times.</summary>
    public class TimeSpanRange : IRange
    {
        public TimeSpanRange(TimeSpan min, TimeSpan max)
        {
            this.Min = min;
            this.Max = max;
        }

        public TimeSpan Min { get; private set; }

        public TimeSpan Max { get; private set; }

        IComparable IRange.Min
        {
            get { return this.Min; }
        }

        IComparable IRange.Max
        {
            get { return this.Max; }
        }
    }

    /// <summary>When an axis fits its range to the data.</summary>
    public enum AutoRange
    {
        Once,
        Always,
        Never
    }

    /// <summary>A series of a chart: its data and how it is drawn.</summary>
    public interface IChartSeriesViewModel
    {
        IDataSeries DataSeries { get; set; }

        IRenderableSeries RenderSeries { get; set; }
    }
}
