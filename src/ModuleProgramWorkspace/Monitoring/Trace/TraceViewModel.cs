using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals.Axes;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files.Writers;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace.LabelProvider;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace.Provider;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using Timer = System.Timers.Timer;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace
{
    /// <summary>
    /// ViewModel of the tracing popup
    /// </summary>
    public class TraceViewModel : ViewModelBase, IReleaseEvent, IDataErrorInfo
    {
        #region Constants

        /// <summary>
        /// When time base is 1s, the number of points displayed on the abscissa
        /// </summary>
        private const int AbscissaMaxPoints = 360;

        /// <summary>
        /// The maximum tracing duration
        /// </summary>
        private const int MaxTracingHour = 12;

        /// <summary>
        /// The color of the lines to draw
        /// </summary>
        private static readonly List<Color> LinesColors = new List<Color> { Colors.Red, Colors.Blue, Colors.BlueViolet, Colors.LimeGreen, Colors.Orange, Colors.DeepPink, Colors.DarkGray, Colors.MediumTurquoise };

        /// <summary>
        /// The zero timespan
        /// </summary>
        private static readonly TimeSpan ZeroTimeSpan = new TimeSpan(0, 0, 0);

        /// <summary>
        /// The report file extention
        /// </summary>
        private const string ReportExtention = ".csv";

        #endregion

        #region Fields

        /// <summary>
        /// The popup hosting the tracing window
        /// </summary>
        private readonly PopupWindows _popup;

        /// <summary>
        /// The popup hosting the export the datas
        /// </summary>
        private PopupWindows _exportTraceDatasPopup;

        /// <summary>
        /// The overall time for the current start to stop tracing duration
        /// </summary>
        private TimeSpan _startingTime;

        /// <summary>
        /// The overall time of all the start / stop tracing durations
        /// </summary>
        private TimeSpan _plcStartingTime;

        /// <summary>
        /// True if datas are displayed relatively to _startingTime, else true if datas are displayed relatively to _plcStartingTime
        /// </summary>
        private bool _isRelativeTime;

        /// <summary>
        /// The displayed recording time of the current start / stop tracing duration (start at the beginning of a tracing and stop at 24 seconds if the _timeBase is 2 second)
        /// </summary>
        private DateTime _recordingTime;

        /// <summary>
        /// The overall displayed recording time
        /// </summary>
        private TimeSpan _tracedTime;

        /// <summary>
        /// Refresh timer ticks interval (in second)
        /// </summary>
        private int _timeBase;

        /// <summary>
        /// The time duration in second to display on the abscissa of the chart before scrolling
        /// </summary>
        private readonly int _abscissaRangeToDisplay;

        /// <summary>
        /// The maximum boundary of the ordinate if autoscale is disabled
        /// </summary>
        private double _ordinateMaximum;

        /// <summary>
        /// The minimum boundary of the ordinate if autoscale is disabled
        /// </summary>
        private double _ordinateMinimum;

        /// <summary>
        /// True if autoscale is enable else false
        /// </summary>
        private bool _autoScale;

        /// <summary>
        /// The maximum boundary of the ordinate if autoscale is disabled (displayed)
        /// </summary>
        private string _ordinateMaximumValue;

        /// <summary>
        /// The minimum boundary of the ordinate if autoscale is disabled (displayed)
        /// </summary>
        private string _ordinateMinimumValue;

        /// <summary>
        /// The filename where the exported datas will be stored
        /// </summary>
        private string _exportTraceDatasFileName;

        /// <summary>
        /// The directory where the exported datas will be stored
        /// </summary>
        private string _exportTraceDatasDirectory;

        /// <summary>
        /// True if there is no datas to export or has been exported, else false
        /// </summary>
        private bool _areAllDatasExported;

        /// <summary>
        /// The timer which track the elapsed time (for button enabling and tracedTime incrementation)
        /// </summary>
        private readonly Timer _elapsedTimeTimer;

        /// <summary>
        /// The timer to refresh the values
        /// </summary>
        private readonly Timer _refreshValuesTimer;

        /// <summary>
        /// True if the tracing has been broken, else false
        /// </summary>
        private bool _isTraceBreak;

        /// <summary>
        /// The visible range on the abscissa
        /// </summary>
        private TimeSpanRange _xRange;

        /// <summary>
        /// The real axis on left
        /// </summary>
        private IAxis _realYAxis;

        /// <summary>
        /// The visible range on the binary ordinate
        /// </summary>
        private DoubleRange _binaryYRange;

        /// <summary>
        /// The provider of the labels on the binary y axis
        /// </summary>
        private BinaryChartLabelProvider _binaryChartLabelProvider;

        /// <summary>
        /// The provider for the custom abscissa time format
        /// </summary>
        private AbscissaTimeChartLabelProvider _abscissaLabelProvider;

        /// <summary>
        /// The data series with type derivated from real type, to display on the left real Y axis
        /// </summary>
        private readonly ObservableCollection<IChartSeriesViewModel> _realDatas;

        /// <summary>
        /// The data series with type derivated from binary type, to display on the right binary Y axis
        /// </summary>
        private readonly ObservableCollection<IChartSeriesViewModel> _binaryDatas;

        /// <summary>
        /// The variables to scan
        /// </summary>
        private readonly List<string> _objectsToScan;

        /// <summary>
        /// Command associated to the start button
        /// </summary>
        private ICommand _startTraceCommand;

        /// <summary>
        ///Command associated to the stop button
        /// </summary>
        private ICommand _stopTraceCommand;

        /// <summary>
        /// Command associated to the reset button
        /// </summary>
        private ICommand _resetTraceCommand;

        /// <summary>
        /// Command associated to the close popup button
        /// </summary>
        private ICommand _closePopupCommand;

        /// <summary>
        /// Command associated to the export data button
        /// </summary>
        private ICommand _exportDataCommand;

        /// <summary>
        /// Command associated to the export data choose path (..) button
        /// </summary>
        private ICommand _chooseExportPathCommand;

        /// <summary>
        /// Command associated to the show export datas button
        /// </summary>
        private ICommand _showExportDataCommand;

        /// <summary>
        /// Command associated to the close export data popup button
        /// </summary>
        private ICommand _closeExportCommand;

        /// <summary>
        /// If true, the close popup button if available, else it isn't
        /// </summary>
        private bool _allowCancelClose;

        /// <summary>
        /// The flag indicating if popup is closing
        /// </summary>
        private bool _isPopupClosing;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the overall time for the current start to stop tracing duration
        /// </summary>
        public TimeSpan StartingTime
        {
            get
            {
                return _startingTime;
            }
            set
            {
                _startingTime = value;
                OnPropertyChanged("StartingTime");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether false if datas are displayed relatively to _startingTime, else true if datas are displayed relatively to _plcStartingTime
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is relative time]; otherwise, <c>false</c>.
        /// </value>
        public bool IsRelativeTime
        {
            get
            {
                return _isRelativeTime;
            }
            set
            {
                if (_isRelativeTime != value)
                {
                    _isRelativeTime = value;
                    OnPropertyChanged("IsRelativeTime");
                    UpdateRelativeTime();
                }
            }
        }

        /// <summary>
        /// Gets or sets the displayed recording time of the current start / stop tracing duration (start at the beginning of a tracing and stop at 24 seconds if the _timeBase is 2 second)
        /// </summary>
        public DateTime RecordingTime
        {
            get
            {
                return _recordingTime;
            }
            set
            {
                _recordingTime = value;
                OnPropertyChanged("RecordingTime");
            }
        }

        /// <summary>
        /// Gets or sets the time base
        /// </summary>
        public int TimeBase
        {
            get
            {
                return _timeBase;
            }
            set
            {
                if (_timeBase != value)
                {
                    _timeBase = value;
                    OnPropertyChanged("TimeBase");
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum boundary of the ordinate if autoscale is disabled (displayed)
        /// </summary>
        public string OrdinateMaximumValue
        {
            get
            {
                return _ordinateMaximumValue;
            }
            set
            {
                if (_ordinateMaximumValue != value)
                {
                    _ordinateMaximumValue = value;
                    double.TryParse(_ordinateMaximumValue, out _ordinateMaximum);
                    OnPropertyChanged("OrdinateMaximumValue");
                    OnPropertyChanged("OrdinateMinimumValue");
                }
            }
        }

        /// <summary>
        /// Gets or sets the minimum boundary of the ordinate if autoscale is disabled (displayed)
        /// </summary>
        public string OrdinateMinimumValue
        {
            get
            {
                return _ordinateMinimumValue;
            }
            set
            {
                if (_ordinateMinimumValue != value)
                {
                    _ordinateMinimumValue = value;
                    double.TryParse(_ordinateMinimumValue, out _ordinateMinimum);
                    OnPropertyChanged("OrdinateMinimumValue");
                    OnPropertyChanged("OrdinateMaximumValue");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [automatic scale]
        /// </summary>
        public bool AutoScale
        {
            get
            {
                return _autoScale;
            }
            set
            {
                _autoScale = value;
                if (!_autoScale)
                {
                    _realYAxis.AutoRange = AutoRange.Never;
                    _realYAxis.VisibleRange = new DoubleRange(_ordinateMinimum, _ordinateMaximum);
                }
                else
                {
                    _realYAxis.AutoRange = AutoRange.Always;
                }

                OnPropertyChanged("AutoScale");
            }
        }

        /// <summary>
        /// Gets or sets the directory where the exported datas will be stored
        /// </summary>
        public string ExportTraceDatasDirectory
        {
            get
            {
                return _exportTraceDatasDirectory;
            }
            set
            {
                if (_exportTraceDatasDirectory != value)
                {
                    _exportTraceDatasDirectory = value;
                    OnPropertyChanged("ExportTraceDatasDirectory");
                    OnPropertyChanged("ExportTraceDatasFileName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the filename where the exported datas will be stored
        /// </summary>
        public string ExportTraceDatasFileName
        {
            get
            {
                return _exportTraceDatasFileName;
            }
            set
            {
                if (_exportTraceDatasFileName != value)
                {
                    _exportTraceDatasFileName = value;
                    OnPropertyChanged("ExportTraceDatasFileName");
                    OnPropertyChanged("ExportTraceDatasDirectory");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether datas of the real data series are displayed
        /// </summary>
        public bool ShowRealTimeDatas
        {
            get
            {
                return _realDatas.Any();
            }
        }

        /// <summary>
        /// Gets a value indicating whether datas of the binary data series are displayed
        /// </summary>
        public bool ShowBinaryDatas
        {
            get
            {
                return _binaryDatas.Any();
            }
        }

        /// <summary>
        /// Gets or sets the visible range on the abscissa
        /// </summary>
        public TimeSpanRange XRange
        {
            get
            {
                return _xRange;
            }
            set
            {
                _xRange = value;
                OnPropertyChanged("XRange");
            }
        }

        /// <summary>
        /// Gets or sets the real axis
        /// </summary>
        public IAxis RealYAxis
        {
            get
            {
                return _realYAxis;
            }
            set
            {
                _realYAxis = value;
                OnPropertyChanged("RealYAxis");
            }
        }

        /// <summary>
        /// Gets or sets the visible range on the binary ordinate
        /// </summary>
        public DoubleRange BinaryYRange
        {
            get
            {
                return _binaryYRange;
            }
            set
            {
                _binaryYRange = value;
                OnPropertyChanged("BinaryYRange");
            }
        }

        /// <summary>
        /// Gets the binary chart label provider.
        /// </summary>
        public BinaryChartLabelProvider BinaryChartLabelProvider
        {
            get
            {
                return _binaryChartLabelProvider ?? (_binaryChartLabelProvider = new BinaryChartLabelProvider());
            }
        }

        /// <summary>
        /// Gets the abscissa label provider.
        /// </summary>
        public AbscissaTimeChartLabelProvider AbscissaLabelProvider
        {
            get
            {
                return _abscissaLabelProvider ?? (_abscissaLabelProvider = new AbscissaTimeChartLabelProvider());
            }
        }

        /// <summary>
        /// Gets the data series with type derivated from real type, to display on the left real Y axis
        /// </summary>
        public ObservableCollection<IChartSeriesViewModel> RealDatas
        {
            get
            {
                return _realDatas;
            }
        }

        /// <summary>
        /// Gets the data series with type derivated from binary type, to display on the right binary Y axis
        /// </summary>
        public ObservableCollection<IChartSeriesViewModel> BinaryDatas
        {
            get
            {
                return _binaryDatas;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [ask for save before closing]
        /// </summary>
        /// <value>
        ///   <c>true</c> if [ask for save before closing]; otherwise, <c>false</c>.
        /// </value>
        public bool AskForSaveBeforeClosing
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is not exported.
        /// </summary>
        public bool AreAllDataExported
        {
            get
            {
                return _areAllDatasExported;
            }
        }

        /// <summary>
        /// Gets the command associated to the start button
        /// </summary>
        public ICommand StartTraceCommand
        {
            get
            {
                return _startTraceCommand ?? (_startTraceCommand = new RelayCommand(StartTraceCommandExecute, StartTraceCommandCanExecute));
            }
        }

        /// <summary>
        /// Gets the command associated to the stop button
        /// </summary>
        public ICommand StopTraceCommand
        {
            get
            {
                return _stopTraceCommand ?? (_stopTraceCommand = new RelayCommand(StopTraceCommandExecute, StopTraceCommandCanExecute));
            }
        }

        /// <summary>
        /// Gets the command associated to the reset button
        /// </summary>
        public ICommand ResetTraceCommand
        {
            get
            {
                return _resetTraceCommand ?? (_resetTraceCommand = new RelayCommand(ResetTraceCommandExecute, ResetTraceCommandCanExecute));
            }
        }

        /// <summary>
        /// Gets the command associated to the close popup button
        /// </summary>
        public ICommand ClosePopupCommand
        {
            get
            {
                return _closePopupCommand ?? (_closePopupCommand = new RelayCommand(ClosePopupCommandExecute));
            }
        }

        /// <summary>
        /// Gets the command associated to the export data button
        /// </summary>
        public ICommand ShowExportDataCommand
        {
            get
            {
                return _showExportDataCommand ?? (_showExportDataCommand = new RelayCommand(ShowExportDataCommandExecute, ShowExportDataCommandCanExecute));
            }
        }

        /// <summary>
        /// Gets the command associated to the export data choose path (..) button
        /// </summary>
        public ICommand ChooseExportPathCommand
        {
            get
            {
                return _chooseExportPathCommand ?? (_chooseExportPathCommand = new RelayCommand(ChooseExportPathCommandExecute));
            }
        }

        /// <summary>
        /// Gets the command associated to the export data button
        /// </summary>
        public ICommand ExportDataCommand
        {
            get
            {
                return _exportDataCommand ?? (_exportDataCommand = new RelayCommand(ExportDataCommandExecute, ExportDataCommandCanExecute));
            }
        }

        /// <summary>
        /// Gets the command associated to the close export data popup button
        /// </summary>
        public ICommand CloseExportCommand
        {
            get
            {
                return _closeExportCommand ?? (_closeExportCommand = new RelayCommand(CloseExportCommandExecute));
            }
        }

        /// <summary>
        /// Gets a value indicating whether [allow cancel close].
        /// </summary>
        public bool AllowCancelClose
        {
            get
            {
                return _allowCancelClose;
            }
        }

        #endregion

        #region Interfaces implementations

        /// <summary>
        /// Gets the error message for the property with the given name.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                switch (columnName)
                {
                    case "OrdinateMinimumValue":
                        if (!string.IsNullOrWhiteSpace(OrdinateMinimumValue))
                        {
                            if (!double.TryParse(OrdinateMinimumValue, out _ordinateMinimum))
                            {
                                return LocalizationResources.TraceOrdinateIsNotANumber;
                            }
                            
                            if (_ordinateMinimum >= _ordinateMaximum)
                            {
                                return LocalizationResources.TraceOrdinateMinHigherThanMax;
                            }

                            if (!_autoScale)
                            {
                                _realYAxis.VisibleRange = new DoubleRange(_ordinateMinimum, _ordinateMaximum);
                            }
                        }
                        break;
                    case "OrdinateMaximumValue":
                        if (!string.IsNullOrWhiteSpace(OrdinateMaximumValue))
                        {
                            if (!double.TryParse(OrdinateMaximumValue, out _ordinateMaximum))
                            {
                                return LocalizationResources.TraceOrdinateIsNotANumber;
                            }

                            if (_ordinateMinimum >= _ordinateMaximum)
                            {
                                return LocalizationResources.TraceOrdinateMinHigherThanMax;
                            }

                            if (!_autoScale)
                            {
                                _realYAxis.VisibleRange = new DoubleRange(_ordinateMinimum, _ordinateMaximum);
                            }
                        }
                        break;
                    case "ExportTraceDatasFileName":
                        if (string.IsNullOrEmpty(_exportTraceDatasFileName))
                        {
                            return  Common.CommonResources.LocalizationResources.CsvMissingFilename;
                        }

                        if (!FileHelper.IsValidFileName(_exportTraceDatasFileName))
                        {
                            return  Common.CommonResources.LocalizationResources.CsvInvalidFilename;
                        }
                        
                        if (Path.HasExtension(_exportTraceDatasFileName) && !Path.GetExtension(_exportTraceDatasFileName).Equals(ReportExtention, StringComparison.CurrentCultureIgnoreCase))
                        {
                            return  string.Format(Common.CommonResources.LocalizationResources.CsvInvalidExtension, ReportExtention);
                        }

                        if (!string.IsNullOrEmpty(_exportTraceDatasDirectory) && Path.Combine(_exportTraceDatasDirectory, Path.GetFileNameWithoutExtension(_exportTraceDatasFileName)  + ReportExtention).Length >= FileHelper.MaxFilepath)
                        {
                            return string.Format(Common.CommonResources.LocalizationResources.CsvTooLongFilepath, FileHelper.MaxFilepath);
                        }

                        break;
                    case "ExportTraceDatasDirectory":
                        if (string.IsNullOrEmpty(_exportTraceDatasDirectory))
                        {
                            return Common.CommonResources.LocalizationResources.CsvMissingFilepath;
                        }

                        if (!FileHelper.IsValidPath(_exportTraceDatasDirectory))
                        {
                            return Common.CommonResources.LocalizationResources.CsvInvalidFilepath;
                        }

                        if (!FileHelper.IsDirectoryExists(_exportTraceDatasDirectory))
                        {
                            return Common.CommonResources.LocalizationResources.CsvUnknownPath;
                        }

                        if (_exportTraceDatasDirectory.Length >= FileHelper.MaxPath)
                        {
                            return string.Format(Common.CommonResources.LocalizationResources.CsvTooLongPath, FileHelper.MaxPath);
                        }

                        if (Path.Combine(_exportTraceDatasDirectory, Path.GetFileNameWithoutExtension(_exportTraceDatasFileName)  + ReportExtention).Length >= FileHelper.MaxFilepath)
                        {
                            return string.Format(Common.CommonResources.LocalizationResources.CsvTooLongFilepath, FileHelper.MaxFilepath);
                        }

                        break;
                }

                return string.Empty;
            }
        }


        /// <summary>
        /// Gets an error message indicating what is wrong with this object.
        /// </summary>
        public string Error
        {
            get
            {
                return this["OrdinateMinimumValue"] + this["OrdinateMaximumValue"];
            }
        }


        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TraceViewModel" /> class.
        /// </summary>
        /// <param name="popup">The popup.</param>
        /// <param name="itemsToTrace">The items to trace.</param>
        /// <param name="timeBase">The time base.</param>
        /// <exception cref="System.ArgumentNullException">popup
        /// or
        /// itemsToTrace</exception>
        public TraceViewModel(PopupWindows popup, IEnumerable<WatchListItemViewModel> itemsToTrace, int timeBase)
        {
            if (popup == null)
            {
                throw new ArgumentNullException("popup");
            }

            if (itemsToTrace == null)
            {
                throw new ArgumentNullException("itemsToTrace");
            }

            JaldeMex.Automation.SoMachineBasic.Entities.SoMachineBasicContext.Instance.ApplicationContext.PropertyChanged += ApplicationContextOnPropertyChanged;
            JaldeMex.Automation.SoMachineBasic.Entities.SoMachineBasicContext.Instance.CurrentProject.NewProjectLoading += OnNewProjectLoading;

            _popup = popup;
            _timeBase = timeBase;
            _allowCancelClose = true;
            _areAllDatasExported = true;
            _isTraceBreak = false;
            _isPopupClosing = false;

            _abscissaRangeToDisplay = AbscissaMaxPoints * _timeBase;
            _recordingTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            _tracedTime = ZeroTimeSpan;
            _xRange = new TimeSpanRange(new TimeSpan(0, 0, 0), new TimeSpan(0, 0, _abscissaRangeToDisplay));

            _refreshValuesTimer = new Timer
            {
                Interval = _timeBase * 1000,
                AutoReset = true
            };
            _refreshValuesTimer.Elapsed += OnRefreshValuesTimerElapsed;

            _elapsedTimeTimer = new Timer
            {
                Interval = 1000,
                AutoReset = true
            };
            _elapsedTimeTimer.Elapsed += OnElapsedTimeTimerElapsed;

            _realDatas = new ObservableCollection<IChartSeriesViewModel>();
            _binaryDatas = new ObservableCollection<IChartSeriesViewModel>();
            _objectsToScan = new List<string> { "%SW50", "%SW51" };

            var distinctItemsToTrace = new List<WatchListItemViewModel>();
            foreach (var itemToTrace in itemsToTrace.Where(itemToTrace => distinctItemsToTrace.All(o => o.Expression != itemToTrace.Expression)))
            {
                distinctItemsToTrace.Add(itemToTrace);
            }

            for (var i = 0; i < Math.Min(distinctItemsToTrace.Count, LinesColors.Count); i++)
            {
                var itemToTrace = distinctItemsToTrace[i];
                if (itemToTrace.Type == PlcObjectType.Real || itemToTrace.Type == PlcObjectType.UndeterminedReal)
                {
                    _realDatas.Add(new TraceLineViewModel(itemToTrace, LinesColors[_realDatas.Count], false));
                }
                else
                {
                    _binaryDatas.Add(new TraceLineViewModel(itemToTrace, LinesColors[_binaryDatas.Count], true));
                }

                if (itemToTrace.CanAddToScanList)
                {
                    _objectsToScan.Add(itemToTrace.Expression);
                }
            }

            var dataSeriesIndex = 0;
            foreach (var dataSeries in _binaryDatas.Cast<TraceLineViewModel>().Reverse())
            {
                dataSeries.Offset = 2 * dataSeriesIndex;
                dataSeriesIndex++;
            }

            // Add at run time the objects that need to be scanned if they are not already in Anytime list
            WatchListHelper.Instance.DynamicallyAddAnytimeObjects(_objectsToScan);

            _binaryYRange = new DoubleRange(0, (_binaryDatas.Count * 2) - 0.5);
            _ordinateMinimum = 0;
            _ordinateMaximum = 10;
            _ordinateMaximumValue = "10";
            _ordinateMinimumValue = "0";
            _autoScale = true;
            _realYAxis = new NumericAxis
            {
                TickProvider = new RealTickProvider(4),
                AxisAlignment = AxisAlignment.Left,
                TickTextBrush = Brushes.Black,
                GrowBy = new DoubleRange(0.1, 0.1),
                AutoRange = AutoRange.Always,
                LabelProvider = new RealChartLabelProvider()
            };

            _startingTime = ZeroTimeSpan;
            _plcStartingTime = PlcStatusHelper.GetTimeSpanFromPlc();
            IsRelativeTime = true;
        }
        #endregion

        #region "IReleaseEvent implementation"

        /// <summary>
        /// Unsubscribes from the event.
        /// </summary>
        public void UnsubscribeEvent()
        {
            JaldeMex.Automation.SoMachineBasic.Entities.SoMachineBasicContext.Instance.ApplicationContext.PropertyChanged -= ApplicationContextOnPropertyChanged;
            JaldeMex.Automation.SoMachineBasic.Entities.SoMachineBasicContext.Instance.CurrentProject.NewProjectLoading -= OnNewProjectLoading;

            // Remove at run time the objects that need to be scanned
            WatchListHelper.Instance.DynamicallyRemoveAnytimeObjects(_objectsToScan);

            _elapsedTimeTimer.Elapsed -= OnElapsedTimeTimerElapsed;
            _elapsedTimeTimer.Close();

            _refreshValuesTimer.Elapsed -= OnRefreshValuesTimerElapsed;
            _refreshValuesTimer.Close();

            _realDatas.Clear();
            _binaryDatas.Clear();
            _objectsToScan.Clear();
        }

        #endregion

        #region Command associated to the command buttons

        /// <summary>
        /// Performs logical tests for the Recording group
        /// </summary>
        /// <returns>true if command start may be executed, else false</returns>
        private bool StartTraceCommandCanExecute()
        {
            return !_elapsedTimeTimer.Enabled && _recordingTime.Hour < MaxTracingHour;
        }

        /// <summary>
        /// Performs "Start" command of the Recording group
        /// </summary>
        private void StartTraceCommandExecute()
        {
            TraceMonitoredValues();
            _refreshValuesTimer.Start();
            _elapsedTimeTimer.Start();
            _areAllDatasExported = false;

            // if recording is not broken by a stop command
            if (!_isTraceBreak)
            {
                _plcStartingTime = PlcStatusHelper.GetTimeSpanFromPlc();

                // if not relative time (x axis don't begin at 0), update the labels
                if (!_isRelativeTime)
                {
                    UpdateRelativeTime();
                }
            }

            _isTraceBreak = false;
        }

        /// <summary>
        /// Performs logical tests for the Recording group
        /// </summary>
        /// <returns>true if command stop may be executed, else false</returns>
        private bool StopTraceCommandCanExecute()
        {
            return _elapsedTimeTimer.Enabled;
        }

        /// <summary>
        /// Performs "Stop" command of the Recording group
        /// </summary>
        private void StopTraceCommandExecute()
        {
            _elapsedTimeTimer.Stop();
            _isTraceBreak = true;

        }

        /// <summary>
        /// Performs logical tests for the Recording group
        /// </summary>
        /// <returns>true if command reset may be executed, else false</returns>
        private bool ResetTraceCommandCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Performs "Reset" command of the Recording group
        /// </summary>
        private void ResetTraceCommandExecute()
        {
            if (StopTraceCommandCanExecute())
            {
                StopTraceCommandExecute();
            }

            _refreshValuesTimer.Stop();
            foreach (var dataSeries in _realDatas.Cast<TraceLineViewModel>().Concat(_binaryDatas.Cast<TraceLineViewModel>()))
            {
                dataSeries.Clear();
            }

            _areAllDatasExported = true;
            _isTraceBreak = false;

            _tracedTime = ZeroTimeSpan;
            RecordingTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            XRange = new TimeSpanRange(new TimeSpan(0, 0, 0), new TimeSpan(0, 0, _abscissaRangeToDisplay));
        }

        /// <summary>
        /// Performs logical tests for the ExportData button
        /// </summary>
        /// <returns>true if command export data may be executed, else false</returns>
        private bool ShowExportDataCommandCanExecute()
        {
            return _tracedTime > ZeroTimeSpan;
        }

        /// <summary>
        /// Performs "ExportData" command of the export datas group
        /// </summary>
        private void ShowExportDataCommandExecute()
        {
            _exportTraceDatasPopup = new PopupWindows
            {
                Owner = _popup,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                SizeToContent = SizeToContent.WidthAndHeight,
                Title = LocalizationResources.TraceExportDatasTitle,
                PopupContent = new ExportTraceDataView { DataContext = this }
            };
            _exportTraceDatasPopup.ShowDialog();
        }

        /// <summary>
        /// Performs "ChooseExportPath()" command of the trace popup
        /// </summary>
        private void ChooseExportPathCommandExecute()
        {
            var path = "";
            using (var folderBrowserDialog = new FolderBrowserDialog())
            {
                DialogResult result = folderBrowserDialog.ShowDialog();
                _popup.Focus();
                if (result == DialogResult.OK)
                {
                    path = folderBrowserDialog.SelectedPath;

                }
            }

            if (!string.IsNullOrEmpty(path))
            {
                ExportTraceDatasDirectory = path;
            }
        }

        /// <summary>
        /// Performs logical tests for the ExportData button
        /// </summary>
        /// <returns>true if command export data may be executed, else false</returns>
        private bool ExportDataCommandCanExecute()
        {
            return !string.IsNullOrWhiteSpace(ExportTraceDatasDirectory) && !string.IsNullOrWhiteSpace(ExportTraceDatasFileName) && Directory.Exists(ExportTraceDatasDirectory);
        }

        /// <summary>
        /// Performs "ExportData" command of the export datas group
        /// </summary>
        private void ExportDataCommandExecute()
        {
            bool saveFile = true;
            var fullFilename = Path.Combine(ExportTraceDatasDirectory, ExportTraceDatasFileName);
            if (!fullFilename.EndsWith(ReportExtention, StringComparison.CurrentCultureIgnoreCase))
            {
                fullFilename = fullFilename + ReportExtention;
            }
            
            if (File.Exists(fullFilename))
            {
                saveFile = MessageDialogBox.ShowDialog(LocalizationResources.TraceExportFileAlreadyExistsTitle, LocalizationResources.TraceExportFileAlreadyExistsMessage, string.Empty, DialogIcon.Question, DialogButtons.YesNo) == DialogButtonResult.Yes;
                if (saveFile)
                {
                    saveFile = FileHelper.IsWritable(fullFilename);
                    if (!saveFile)
                    {
                        MessageDialogBox.ShowDialog(Common.CommonResources.LocalizationResources.ImpossibleSaveFileTitle, Common.CommonResources.LocalizationResources.ImpossibleSaveFileMessage, string.Empty, DialogIcon.Error, DialogButtons.Ok);
                    }
                }
            }

            if (!Directory.Exists(ExportTraceDatasDirectory) || !FileHelper.IsValidFileName(ExportTraceDatasFileName))
            {
                MessageDialogBox.ShowDialog(Common.CommonResources.LocalizationResources.ImpossibleSaveFileTitle, Common.CommonResources.LocalizationResources.ImpossibleSaveFileMessage, string.Empty, DialogIcon.Error, DialogButtons.Ok);
                saveFile = false;
                ExportTraceDatasDirectory = string.Empty;
                ExportTraceDatasFileName = string.Empty;
            }

            if (saveFile)
            {
                using (var csvFile = new CsvFileWriter(fullFilename, Encoding.Unicode, true))
                {                
                    if (csvFile.IsReady)
                    {
                        //write csv first line
                        var header = new List<string> { "DateTime" };
                        header.AddRange(_realDatas.Cast<TraceLineViewModel>().Select(traceLineViewModel => traceLineViewModel.WatchListItemViewModel.Expression));
                        header.AddRange(_binaryDatas.Cast<TraceLineViewModel>().Select(traceLineViewModel => traceLineViewModel.WatchListItemViewModel.Expression));

                        csvFile.WriteLine(header.ToArray());

                        //get all datas from each serie
                        var allDatas = new Dictionary<TimeSpan, List<double>> ();

                        foreach (var serie in _realDatas.Cast<TraceLineViewModel>().Concat(_binaryDatas.Cast<TraceLineViewModel>().ToList()))
                        {
                            for (var i = 0; i < serie.DataSeriesToExport.XValues.Count; i++)
                            {
                                var time = serie.DataSeriesToExport.XValues[i];
                                var value = serie.DataSeriesToExport.YValues[i];

                                if (!allDatas.ContainsKey(time))
                                {
                                    allDatas.Add(time, new List<double>());
                                }

                                allDatas[time].Add(value - serie.Offset);
                            }
                        }

                        //write all in csv
                        foreach (var data in allDatas)
                        {
                            var arrayDatas = new string[data.Value.Count + 1];
                            var timeSpan = data.Key;
                            if (!_isRelativeTime)
                            {
                                timeSpan = timeSpan.Add(_plcStartingTime);
                            }

                            arrayDatas[0] = timeSpan.ToString("g");
                            for (var i = 0; i < data.Value.Count; i++)
                            {
                                arrayDatas[i + 1] = data.Value[i].ToString(CultureInfo.CurrentCulture);
                            }

                            csvFile.WriteLine(arrayDatas);
                        }
                    }
                }

                if (StartTraceCommandCanExecute())
                {
                    _areAllDatasExported = true;
                }
            }

            CloseExportCommandExecute();
        }

        /// <summary>
        /// Performs "CloseExport()" command of the trace popup
        /// </summary>
        private void CloseExportCommandExecute()
        {
            if (_exportTraceDatasPopup != null && _exportTraceDatasPopup.IsVisible)
            {
                _exportTraceDatasPopup.Close();
            }
        }

        /// <summary>
        /// Performs "ClosePopup()" command of the trace popup
        /// </summary>
        private void ClosePopupCommandExecute()
        {
            if (!_isPopupClosing)
            {
                _isPopupClosing = true;
                _popup.Close();
                // A close cancelled (the save question's Cancel) leaves the window open, to be closed again.
                _isPopupClosing = !_popup.IsVisible;
            }
        }
        #endregion

        #region Trace private methods
        
        /// <summary>
        /// Get values from PLC and add them to the DataSeries associated
        /// </summary>
        private void TraceMonitoredValues()
        {
            if (_elapsedTimeTimer.Enabled)
            {
                var maxTime = new TimeSpan();
                var dtValue = new DateTime(_tracedTime.Ticks);

                foreach (var dataSeries in _realDatas.Cast<TraceLineViewModel>().Concat(_binaryDatas.Cast<TraceLineViewModel>()))
                {
                    if (dataSeries.UpdateMonitoredValue(dtValue))
                    {
                        var lastValue = (TimeSpan)dataSeries.DataSeries.XMax;
                        if (lastValue > maxTime)
                        {
                            maxTime = lastValue;
                        }
                    }
                }

                if (maxTime > _xRange.Max)
                {
                    XRange = new TimeSpanRange(maxTime.Subtract(new TimeSpan(0, 0, _abscissaRangeToDisplay)), maxTime);
                }
            }

            _tracedTime = _tracedTime.Add(new TimeSpan(0, 0, _timeBase));
        }
        #endregion

        #region Events on timers
        /// <summary>
        /// Elapsed recording timer event handler (for button enabling and tracedTime incrementation)
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="elapsedEventArgs">Not used.</param>
        private void OnElapsedTimeTimerElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            RecordingTime = _recordingTime.AddSeconds(1);
            if (_recordingTime.Hour >= MaxTracingHour && StopTraceCommandCanExecute())
            {
                StopTraceCommandExecute();
            }
        }

        /// <summary>
        /// Refresh elapsed timer event handler (for get values from PLC and add them to the DataSeries associated)
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="elapsedEventArgs">Not used.</param>
        private void OnRefreshValuesTimerElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            TraceMonitoredValues();
        }
        #endregion

        #region "ApplicationContext Monitoring"
        private void ApplicationContextOnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "IsConnected" && !JaldeMex.Automation.SoMachineBasic.Entities.SoMachineBasicContext.Instance.ApplicationContext.IsConnected)
            {
                _allowCancelClose = false;
                //Close popup
                ClosePopupCommandExecute();
            }
        }

        private void OnNewProjectLoading(object sender, ProjectLoadedEventArgs e)
        {
            _allowCancelClose = false;
            //Close popup
            ClosePopupCommandExecute();
        }
        #endregion

        #region Technical tools
        /// <summary>
        /// Updates the relative time.
        /// </summary>
        private void UpdateRelativeTime()
        {
            AbscissaLabelProvider.AbscissaOffset = _isRelativeTime ? ZeroTimeSpan : _plcStartingTime;
            StartingTime = _isRelativeTime ? ZeroTimeSpan : _plcStartingTime;
        }
        #endregion

    }
}
