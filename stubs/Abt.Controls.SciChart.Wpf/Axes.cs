// Stand-in for SciChart (Abt.Controls.SciChart.Visuals.Axes): a numeric axis with its range, its
// ticks and its labels.
using System;
using System.Windows.Media;

namespace Abt.Controls.SciChart.Visuals.Axes
{
    /// <summary>The side of the chart an axis stands on.</summary>
    public enum AxisAlignment
    {
        Left,
        Right,
        Top,
        Bottom
    }

    /// <summary>What a tick provider reads of an axis.</summary>
    public interface IAxisParams
    {
        IRange VisibleRange { get; set; }
    }

    /// <summary>An axis.</summary>
    public interface IAxis : IAxisParams
    {
        AutoRange AutoRange { get; set; }
    }

    /// <summary>Writes the labels of an axis.</summary>
    public abstract class LabelProviderBase
    {
        public abstract string FormatLabel(IComparable dataValue);

        public abstract string FormatCursorLabel(IComparable dataValue);
    }

    /// <summary>Places the ticks of an axis.</summary>
    public abstract class TickProvider<T>
    {
        public abstract T[] GetMajorTicks(IAxisParams axis);

        public abstract T[] GetMinorTicks(IAxisParams axis);
    }

    /// <summary>An axis of numbers.</summary>
    public class NumericAxis : IAxis
    {
        public IRange VisibleRange { get; set; }

        public AutoRange AutoRange { get; set; }

        public TickProvider<double> TickProvider { get; set; }

        public AxisAlignment AxisAlignment { get; set; }

        public Brush TickTextBrush { get; set; }

        public DoubleRange GrowBy { get; set; }

        public LabelProviderBase LabelProvider { get; set; }
    }
}
