// Stand-in for SciChart (Abt.Controls.SciChart.Model.DataSeries): the data series, kept for real
// (points appended in X order, found by X, read by column).
using System;
using System.Collections.Generic;

namespace Abt.Controls.SciChart.Model.DataSeries
{
    /// <summary>The columns of a data series.</summary>
    public enum DataSeriesColumn
    {
        X,
        Y
    }

    /// <summary>A series of points.</summary>
    public interface IDataSeries
    {
        /// <summary>Gets the greatest X, the default X when the series is empty.</summary>
        IComparable XMax { get; }

        /// <summary>Gets the number of points.</summary>
        int Count { get; }

        /// <summary>Gets the X of a point as a number (ticks for times).</summary>
        double XAsDouble(int index);

        /// <summary>Gets the Y of a point as a number.</summary>
        double YAsDouble(int index);
    }

    /// <summary>A series of (X, Y) points.</summary>
    public class XyDataSeries<TX, TY> : IDataSeries
        where TX : IComparable
        where TY : IComparable
    {
        private readonly List<TX> _xValues = new List<TX>();
        private readonly List<TY> _yValues = new List<TY>();

        /// <summary>Occurs when points are added or cleared.</summary>
        public event EventHandler DataSeriesChanged;

        public IList<TX> XValues
        {
            get { return this._xValues; }
        }

        public IList<TY> YValues
        {
            get { return this._yValues; }
        }

        public int Count
        {
            get { return this._xValues.Count; }
        }

        public IComparable XMax
        {
            get
            {
                TX max = default(TX);
                for (int i = 0; i < this._xValues.Count; i++)
                {
                    if (i == 0 || this._xValues[i].CompareTo(max) > 0)
                    {
                        max = this._xValues[i];
                    }
                }

                return max;
            }
        }

        /// <summary>Gets a value of a point: its Y, or its X for the X column.</summary>
        public TY this[DataSeriesColumn column, int index]
        {
            get { return column == DataSeriesColumn.Y ? this._yValues[index] : (TY)Convert.ChangeType(this._xValues[index], typeof(TY)); }
        }

        /// <summary>Adds a point.</summary>
        public void Append(TX x, TY y)
        {
            this._xValues.Add(x);
            this._yValues.Add(y);
            this.OnChanged();
        }

        /// <summary>Gets the index of the point at an X, -1 when none.</summary>
        public int FindIndex(TX x)
        {
            return this._xValues.FindIndex(v => v.CompareTo(x) == 0);
        }

        /// <summary>Removes every point.</summary>
        public void Clear()
        {
            this._xValues.Clear();
            this._yValues.Clear();
            this.OnChanged();
        }

        public double XAsDouble(int index)
        {
            object x = this._xValues[index];
            return x is TimeSpan ? ((TimeSpan)x).Ticks : Convert.ToDouble(x);
        }

        public double YAsDouble(int index)
        {
            return Convert.ToDouble(this._yValues[index]);
        }

        private void OnChanged()
        {
            var handler = this.DataSeriesChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
