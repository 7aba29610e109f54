/*
 * Represents one traced watch-list variable as a chart line. UpdateMonitoredValue reads the
 * variable's current value from the watch item's BaseObject by reflection and converts it to a
 * double. It appends that value plus Offset to two series stamped to whole seconds. DataSeries and
 * RenderSeries feed the chart. DataSeriesToExport gets the same samples but not the extra step
 * points that binary lines receive. Clear empties both series together.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Abt.Controls.SciChart;
    using Abt.Controls.SciChart.Model.DataSeries;
    using Abt.Controls.SciChart.Visuals.RenderableSeries;
    using Business.Controllers.ModuleProgramWorkspace.Monitoring;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

    /// <summary>
    ///     TraceLineViewModel
    /// </summary>
    public class TraceLineViewModel : ViewModelBase, IChartSeriesViewModel
    {
        #region Fields

        /// <summary>
        /// BaseObject and IsValid are read on every update, and Expression again on each
        /// bit-extraction update; ValueName is read only once, in the constructor.
        /// </summary>
        private readonly WatchListItemViewModel _watchListItemViewModel;

        /// <summary>
        /// Property path relative to BaseObject: ValueName with every "BaseObject." removed, so
        /// "BaseObject.Timer.Value" becomes "Timer.Value".
        /// </summary>
        private readonly string _baseObjectValueName;

        private readonly Color _lineColor;

        private readonly bool _isBinaryValue;
        /// <summary>
        /// True when the expression is a bit extraction; the sampled value is then reduced to the
        /// single bit named after ":X" in the expression.
        /// </summary>
        private readonly bool _isBitExtraction;

        /// <summary>
        /// Added to every appended Y value. Changing it affects only later points and raises no
        /// PropertyChanged.
        /// </summary>
        private double _offset;

        /// <summary>
        /// Finds the first bracketed decimal index in the value name, such as "[3]".
        /// </summary>
        private readonly Regex _regexArray;

        /// <summary>
        ///     X is TimeSpan and Y is the Variable Value.
        /// </summary>
        private XyDataSeries<TimeSpan, double> _dataSeries;

        /// <summary>
        ///     X is TimeSpan and Y is the Variable Value for data to export.
        /// </summary>
        private readonly XyDataSeries<TimeSpan, double> _dataSeriesToExport;

        /// <summary>
        ///     RenderableSeries.
        /// </summary>
        private IRenderableSeries _renderableSeries;

        #endregion

        #region IChartSeriesViewModel Implemetation

        /// <summary>
        ///     Gets or sets the acquisitions.
        /// </summary>
        /// <value>The acquisitions.</value>
        public IDataSeries DataSeries
        {
            get
            {
                return this._dataSeries;
            }

            set
            {
                // The explicit cast means only an XyDataSeries<TimeSpan, double> may be assigned;
                // any other series type throws InvalidCastException.
                this._dataSeries = (XyDataSeries<TimeSpan, double>)value;
                this.OnPropertyChanged("DataSeries");
            }
        }

        /// <summary>
        ///     Gets the data series to export.
        /// </summary>
        /// <value>The data series to export.</value>
        public XyDataSeries<TimeSpan, double> DataSeriesToExport
        {
            get
            {
                return this._dataSeriesToExport;
            }
        }

        /// <summary>
        ///     Gets or sets the RenderableSeries.
        /// </summary>
        /// <value>The renderable series.</value>
        public IRenderableSeries RenderSeries
        {
            get
            {
                return this._renderableSeries;
            }

            set
            {
                this._renderableSeries = value;
                this.OnPropertyChanged("RenderSeries");
            }
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets the Watch List to monitor.
        /// </summary>
        /// <value>The watch list to monitor.</value>
        public WatchListItemViewModel WatchListItemViewModel
        {
            get { return this._watchListItemViewModel; }
        }

        /// <summary>
        ///     Gets the color of the line.
        /// </summary>
        /// <value>The color of the line.</value>
        public Color LineColor
        {
            get { return this._lineColor; }
        }

        /// <summary>
        ///     Gets or sets the offset.
        /// </summary>
        /// <value>The offset.</value>
        public double Offset
        {
            get
            {
                return this._offset;
            }

            set
            {
                if (this._offset != value)
                {
                    this._offset = value;
                }
            }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is binary value.
        /// </summary>
        /// <value><c>true</c> if this instance is binary value; otherwise, <c>false</c>.</value>
        public bool IsBinaryValue
        {
            get
            {
                return this._isBinaryValue;
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        ///     Initializes a new instance of the <see cref="TraceLineViewModel" /> class.
        /// </summary>
        /// <param name="watchListItemViewModel">The <see cref="WatchListItemViewModel">watch list</see> to monitor.</param>
        /// <param name="lineColor">Color of the line.</param>
        /// <param name="isBinaryValue">If true, adapt the dataSerie and renderableseries for binary value.</param>
        public TraceLineViewModel(WatchListItemViewModel watchListItemViewModel, Color lineColor, bool isBinaryValue)
        {
            if (watchListItemViewModel == null)
            {
                throw new ArgumentNullException("watchListItemViewModel");
            }

            this._watchListItemViewModel = watchListItemViewModel;
            this._baseObjectValueName = this._watchListItemViewModel.ValueName.Replace("BaseObject.", string.Empty);
            this._isBitExtraction = Business.Helpers.OperandTypeHelpers.IsBitExtraction(this._watchListItemViewModel.Expression);
            this._lineColor = lineColor;
            this._isBinaryValue = isBinaryValue;

            // The export series is kept separate so that step points added for binary lines stay
            // out of exported data.
            this._dataSeriesToExport = new XyDataSeries<TimeSpan, double>();
            this._dataSeries = new XyDataSeries<TimeSpan, double>();
            // The rollover template is looked up by key in application resources, so
            // Application.Current must exist when a line is constructed.
            this._renderableSeries = new FastLineRenderableSeries { SeriesColor = lineColor, RolloverMarkerTemplate = (ControlTemplate)Application.Current.Resources["TraceRolloverTemplate"] };

            this._regexArray = new Regex(@"\[[0-9]+\]");
        }
        #endregion
        #region Methods

        /// <summary>
        ///     Updates the monitored value.
        ///     Add a new Value in the serie.
        /// </summary>
        public bool UpdateMonitoredValue(DateTime currentTime)
        {
            // Without a base object nothing can be read; false tells the caller that no point was
            // appended.
            if (this._watchListItemViewModel.BaseObject == null)
            {
                return false;
            }

            object outValue = null;

            // Any "[" in the name selects the indexed path, and the name before the bracket is not
            // used there.
            if (this._baseObjectValueName.Contains("["))
            {
                // Targeted property is an indexed one
                Match match = this._regexArray.Match(this._baseObjectValueName);
                int index;
                // The index is the first match with its brackets stripped, so "Values[3]" gives 3.
                // If nothing matches or parsing fails, index stays 0.
                int.TryParse(match.Groups[0].Value.Replace("[", string.Empty).Replace("]", string.Empty), out index);

                // Now get the indexed property
                PropertyInfo propertyInfo = this._watchListItemViewModel.BaseObject.GetType().GetProperties().FirstOrDefault(e => e.GetIndexParameters().Any());
                // The indexer used is the first property on the object's type that has index
                // parameters, whatever its name. If the type has none, the value stays null and no
                // point is added.
                if (propertyInfo != null)
                {
                    outValue = propertyInfo.GetValue(this._watchListItemViewModel.BaseObject, new object[] { index });
                }
            }
            else
            {
                // Dotted names are followed one segment at a time: "Timer.Value" reads
                // BaseObject.Timer and then its Value. A missing property or a null along the way
                // makes the result null.
                string[] properties = this._baseObjectValueName.Split(new[] { '.' });
                PropertyInfo propInfo = this._watchListItemViewModel.BaseObject.GetType().GetProperty(properties[0]);
                if (propInfo != null)
                {
                    outValue = propInfo.GetValue(this._watchListItemViewModel.BaseObject, null);

                    for (int i = 1; i < properties.Length; i++)
                    {
                        PropertyInfo partInfo = outValue == null ? null : outValue.GetType().GetProperty(properties[i]);
                        outValue = partInfo == null ? null : partInfo.GetValue(outValue, null);
                    }
                }
            }

            // A point is appended only when a value was found and the watch item reports itself
            // valid.
            if (outValue != null && this._watchListItemViewModel.IsValid)
            {
                double value = 0;

                // Conversion to double: true is 1 and false is 0, bit extraction yields 0 or 1,
                // and enums use their integer value. Anything else is parsed from its text.
                if (outValue is bool)
                {
                    if ((bool)outValue)
                    {
                        value = 1;
                    }
                }
                else if (this._isBitExtraction)
                {
                    // The expression is upper-cased and split on ":X", so "%MW0:X3" gives two
                    // parts and bit 3 of the value is tested. Any other shape leaves the value at
                    // 0.
                    var expressionContent = this._watchListItemViewModel.Expression.ToUpperInvariant().Split(new[] { ":X" }, StringSplitOptions.RemoveEmptyEntries);
                    if (expressionContent.Length == 2)
                    {
                        int index;
                        if (int.TryParse(expressionContent[1], out index))
                        {
                            var resultBool = Business.Helpers.ValueTobaseNumberHelper.ExtractBitFromInt32(outValue.ToString(), index);
                            if (resultBool == "1")
                            {
                                value = 1;
                            }
                        }
                    }
                }
                else if (outValue.GetType().IsEnum)
                {
                    value = (int)outValue;
                }
                else
                {
                    // Parsing uses the current culture; text that is not a number drops this
                    // sample and returns false.
                    if (!double.TryParse(outValue.ToString(), out value))
                    {
                        return false;
                    }
                }

                // Timestamps keep only the hour, minute and second of currentTime, dropping the
                // date. So 14:05:07.800 becomes 14:05:07, and at most one point per second is
                // appended.
                var timeSpanCurrent = new TimeSpan(currentTime.Hour, currentTime.Minute, currentTime.Second);
                var lastTimeSpan = (TimeSpan)this.DataSeries.XMax;
                // A sample in the same second as the last point is discarded, and the method
                // returns false.
                if (lastTimeSpan != timeSpanCurrent)
                {
                    if (this._isBinaryValue)
                    {
                        // The index of the last X value locates the previous Y; -1 means it was
                        // not found, and no step point is added.
                        var indexDataSeriesX = this._dataSeries.FindIndex(lastTimeSpan);

                        // Only for monitoring
                        if (indexDataSeriesX != -1)
                        {
                            double lastValue = this._dataSeries[DataSeriesColumn.Y, indexDataSeriesX];
                            // Example: a previous 0 followed by a new 1 at 10:00:02 appends
                            // (10:00:02, 0) and then (10:00:02, 1), drawing a vertical edge
                            // instead of a slope. An unchanged value, offset included, adds only
                            // the normal point.
                            if (Math.Abs(lastValue - (this._offset + value)) > 0)
                            {
                                this._dataSeries.Append(timeSpanCurrent, lastValue);
                            }
                        }
                    }

                    this._dataSeries.Append(timeSpanCurrent, this._offset + value);

                    // Only for export
                    this._dataSeriesToExport.Append(timeSpanCurrent, this._offset + value);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        ///     Clears this instance.
        /// </summary>
        public void Clear()
        {
            // Both series are cleared together, so the export never keeps samples the chart has
            // dropped.
            this._dataSeries.Clear();

            this._dataSeriesToExport.Clear();
        }
        #endregion
    }
}
