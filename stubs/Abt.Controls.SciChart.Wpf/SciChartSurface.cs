// Stand-in for SciChart (Abt.Controls.SciChart.Visuals): the chart, a plain stand-in that draws
// each series of SeriesSource as a line in its color over the X range and the Y range given.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Abt.Controls.SciChart.Visuals.RenderableSeries;

namespace Abt.Controls.SciChart.Visuals
{
    public class SciChartSurface : FrameworkElement
    {
        public static readonly DependencyProperty SeriesSourceProperty = DependencyProperty.Register(
            "SeriesSource", typeof(IEnumerable), typeof(SciChartSurface), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OnSeriesSourceChanged));

        public static readonly DependencyProperty XRangeProperty = DependencyProperty.Register(
            "XRange", typeof(IRange), typeof(SciChartSurface), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty YRangeProperty = DependencyProperty.Register(
            "YRange", typeof(IRange), typeof(SciChartSurface), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>Gets or sets the series (IChartSeriesViewModel) drawn.</summary>
        public IEnumerable SeriesSource
        {
            get { return (IEnumerable)this.GetValue(SeriesSourceProperty); }
            set { this.SetValue(SeriesSourceProperty, value); }
        }

        /// <summary>Gets or sets the X range shown.</summary>
        public IRange XRange
        {
            get { return (IRange)this.GetValue(XRangeProperty); }
            set { this.SetValue(XRangeProperty, value); }
        }

        /// <summary>Gets or sets the Y range shown; the data's own range when null.</summary>
        public IRange YRange
        {
            get { return (IRange)this.GetValue(YRangeProperty); }
            set { this.SetValue(YRangeProperty, value); }
        }

        /// <summary>
        /// Unlike SciChart, which draws each series as its renderable series says, this stub draws
        /// every series as a one-pixel line in its renderable series' color over a white,
        /// gray-bordered box, and uses black when the series has no renderable series.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(Brushes.White, new Pen(Brushes.Gray, 1), new Rect(this.RenderSize));
            var series = (this.SeriesSource ?? new object[0]).OfType<IChartSeriesViewModel>().Where(s => s.DataSeries != null && s.DataSeries.Count > 0).ToList();
            if (series.Count == 0 || this.ActualWidth <= 0 || this.ActualHeight <= 0)
            {
                return;
            }

            double xMin, xMax, yMin, yMax;
            Bounds(this.XRange, series.SelectMany(s => Enumerable.Range(0, s.DataSeries.Count).Select(s.DataSeries.XAsDouble)), out xMin, out xMax);
            Bounds(this.YRange, series.SelectMany(s => Enumerable.Range(0, s.DataSeries.Count).Select(s.DataSeries.YAsDouble)), out yMin, out yMax);
            foreach (var serie in series)
            {
                var color = serie.RenderSeries != null ? serie.RenderSeries.SeriesColor : Colors.Black;
                var pen = new Pen(new SolidColorBrush(color), 1);
                Point? previous = null;
                for (int i = 0; i < serie.DataSeries.Count; i++)
                {
                    var point = new Point(
                        (serie.DataSeries.XAsDouble(i) - xMin) / (xMax - xMin) * this.ActualWidth,
                        this.ActualHeight - ((serie.DataSeries.YAsDouble(i) - yMin) / (yMax - yMin) * this.ActualHeight));
                    if (previous.HasValue)
                    {
                        drawingContext.DrawLine(pen, previous.Value, point);
                    }

                    previous = point;
                }
            }
        }

        private static void Bounds(IRange range, System.Collections.Generic.IEnumerable<double> values, out double min, out double max)
        {
            if (range != null)
            {
                min = ToDouble(range.Min);
                max = ToDouble(range.Max);
            }
            else
            {
                var list = values.ToList();
                min = list.Min();
                max = list.Max();
            }

            if (max <= min)
            {
                max = min + 1;
            }
        }

        private static double ToDouble(IComparable value)
        {
            return value is TimeSpan ? ((TimeSpan)value).Ticks : Convert.ToDouble(value);
        }

        private static void OnSeriesSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var surface = (SciChartSurface)d;
            var notifying = e.NewValue as INotifyCollectionChanged;
            if (notifying != null)
            {
                notifying.CollectionChanged += (s, a) => surface.InvalidateVisual();
            }

            foreach (var serie in (e.NewValue as IEnumerable ?? new object[0]).OfType<IChartSeriesViewModel>())
            {
                // This stub redraws on data changes only for XyDataSeries<TimeSpan, double>
                // series, while SciChart redraws when the data of any of its series changes.
                var series = serie.DataSeries as Model.DataSeries.XyDataSeries<TimeSpan, double>;
                if (series != null)
                {
                    series.DataSeriesChanged += (s, a) => surface.Dispatcher.BeginInvoke(new Action(surface.InvalidateVisual));
                }
            }
        }
    }
}
