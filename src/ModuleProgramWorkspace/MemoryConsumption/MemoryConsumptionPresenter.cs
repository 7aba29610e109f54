/*
 * Turns the controller's memory-consumption figures into four percentage bar charts (program
 * lines, fast memory, main memory, metadata) and decides whether the view is shown at all.
 * Initialize requires a built, error-free project and refreshes only when the last build is newer
 * than the last refresh. UpdateChartsPercentage asks the base class to recompute its values and
 * then rebuilds every chart collection. A build, or an online change that arrives while an
 * application operation is running, only sets a flag. The refresh then happens when
 * OperationInProgress turns false, after which both flags are reset.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.MemoryConsumption
{
    #region Using directives

    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using Business.Controllers.ModuleCommissioning.Connection;
    using Business.Controllers.ModuleProgramWorkspace.MemoryConsumption;
    using Business.Services.Program;
    using Presenters.SharedPresenters;
    using ViewModels;
    using ServiceLocator = Microsoft.Practices.ServiceLocation.ServiceLocator;

    #endregion

    /// <summary>
    ///     MemoryConsumptionPresenter
    /// </summary>
    public class MemoryConsumptionPresenter : MemoryConsumptionController
    {
        #region Fields

        /// <summary>
        /// Backing field for ShowMemoryConsumptionView. Initialize sets it false when the project
        /// is unbuilt or has errors; otherwise it follows the result of
        /// UpdateMemoryConsumptionValues.
        /// </summary>
        private bool _showMemoryConsumptionView;

        /// <summary>
        /// Each chart collection is created once and is only cleared and refilled, so views bound
        /// to the getters keep observing the same instance. A collection left empty after a refresh
        /// means its total was not positive.
        /// </summary>
        private readonly ObservableCollection<BarChartItemViewModel> _programLinesChartItems = new ObservableCollection<BarChartItemViewModel>();
        private readonly ObservableCollection<BarChartItemViewModel> _fastMemoryChartItems = new ObservableCollection<BarChartItemViewModel>();
        private readonly ObservableCollection<BarChartItemViewModel> _mainMemoryChartItems = new ObservableCollection<BarChartItemViewModel>();
        private readonly ObservableCollection<BarChartItemViewModel> _metadataChartItems = new ObservableCollection<BarChartItemViewModel>();

        // Variable which allow to initialize the memory consumption percentage values event if the memory consumption view isn't open.
        private bool _compilationHasBeenLaunch;
        /// <summary>
        /// Set when an online change arrives while an operation is in progress.
        /// ApplicationContextOnPropertyChanged consumes it, together with
        /// _compilationHasBeenLaunch, once the operation ends.
        /// </summary>
        private bool _onlineChangeHasBeenSent;
        /// <summary>
        /// Time of the last successful chart rebuild. Initialize refreshes only when the project's
        /// LastBuildDateTime is later than this, so repeated calls after one build do no work.
        /// </summary>
        private DateTime _lastInitialize;

        #endregion

        #region Colors

        /// <summary>
        /// Segment brushes are static, so they are read once, when the type is first used. The
        /// SEColor_ entries come from application resources through TryFindResource, which yields
        /// null for a missing key instead of throwing. Application.Current must already exist at
        /// that moment.
        /// </summary>
        private static readonly Brush ProgramLinesAvailableColor = Brushes.White;

        private static readonly Brush ProgramLinesUsedColor = (Brush)Application.Current.TryFindResource("SEColor_LightGray");

        private static readonly Brush FastDataMemoryAvailableColor = Brushes.White;

        private static readonly Brush FastConfigurationSystemDataColor = (Brush)Application.Current.TryFindResource("SEColor_Red");

        private static readonly Brush FastProgramDataColor = (Brush)Application.Current.TryFindResource("SEColor_SpruceGreen");

        private static readonly Brush DataMemoryAvailableColor = Brushes.White;

        private static readonly Brush ProgramDataColor = (Brush)Application.Current.TryFindResource("SEColor_LadyFernGreen");

        private static readonly Brush ObjectsConfigurationColor = Brushes.RoyalBlue;

        private static readonly Brush SimpleObjectsColor = (Brush)Application.Current.TryFindResource("SEColor_SkyBlue");

        private static readonly Brush DisplayColor = (Brush)Application.Current.TryFindResource("SEColor_SunflowerYellow");

        #endregion

        #region Properties

        /// <summary>
        ///     Gets or sets the time that was last used to initialize Charts.
        /// </summary>
        /// <value>The last initialize date time.</value>
        public DateTime LastInitializeDateTime
        {
            get { return this._lastInitialize; }

            set
            {
                // Notification is raised only on a real change. Because the setter is public, a
                // caller that sets a later time stops Initialize from refreshing until a newer
                // build exists.
                if (_lastInitialize != value)
                {
                    _lastInitialize = value;
                    this.OnPropertyChanged("LastInitializeDateTime");
                }
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether [show memory consumption view].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [show memory consumption view]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowMemoryConsumptionView
        {
            get { return this._showMemoryConsumptionView; }

            set
            {
                // Only an actual change raises PropertyChanged, so the repeated assignments in
                // Initialize and UpdateChartsPercentage do not notify the view each time.
                if (this._showMemoryConsumptionView != value)
                {
                    this._showMemoryConsumptionView = value;
                    this.OnPropertyChanged("ShowMemoryConsumptionView");
                }
            }
        }

        /// <summary>
        ///     Gets the fast memory bar chart items.
        /// </summary>
        /// <value>The fast memory bar chart items.</value>
        public ObservableCollection<BarChartItemViewModel> FastMemoryChartItems
        {
            get { return this._fastMemoryChartItems; }
        }

        /// <summary>
        ///     Gets the main memory bar chart items.
        /// </summary>
        /// <value>The main memory bar chart items.</value>
        public ObservableCollection<BarChartItemViewModel> MainMemoryChartItems
        {
            get { return this._mainMemoryChartItems; }
        }

        /// <summary>
        ///     Gets the program lines bar chart items.
        /// </summary>
        /// <value>The program lines bar chart items.</value>
        public ObservableCollection<BarChartItemViewModel> ProgramLinesChartItems
        {
            get { return this._programLinesChartItems; }
        }

        /// <summary>
        ///     Gets the metadata bar chart items.
        /// </summary>
        /// <value>The metadata bar chart items.</value>
        public ObservableCollection<BarChartItemViewModel> MetadataChartItems
        {
            get { return this._metadataChartItems; }
        }
        #endregion

        #region Ctor

        /// <summary>
        ///     Initializes a new instance of the <see cref="MemoryConsumptionPresenter" /> class.
        /// </summary>
        public MemoryConsumptionPresenter()
            : base(ConnectionPresenter.Instance)
        {
            this._compilationHasBeenLaunch = false;
            this._onlineChangeHasBeenSent = false;

            base.CurrentProject.PropertyChanged += OnCurrentProjectPropertyChanged;
            this.ApplicationContext.PropertyChanged += this.ApplicationContextOnPropertyChanged;
        }
        #endregion

        #region Methods
        /// <summary>
        ///     Initializes all barChart contents.
        /// </summary>
        public void Initialize()
        {
            // The project hasn't been built, the flash memory is empty.
            // Because so, no informations are available.
            if (!base.CurrentProject.IsBuilt)
            {
                // Returning here changes only the visibility flag; the chart collections keep
                // their previous items.
                this.ShowMemoryConsumptionView = false;
                return;
            }

            // The message service is resolved through the service locator on every call, so it
            // must be registered before Initialize runs.
            var debugMessageService = ServiceLocator.Current.GetInstance<IDebugMessageService>();
            // There are errors, so no informations are available.
            this.ShowMemoryConsumptionView = !debugMessageService.AllMessagesError.Any();

            // This test is to be sure that we update values only after a new buid event
            if (this.ShowMemoryConsumptionView && (this._lastInitialize < base.CurrentProject.LastBuildDateTime))
            {
                // Example: with a build at 10:00 and a previous refresh at 09:55, the charts are
                // rebuilt. If the rebuild succeeds, the refresh time moves past 10:00, so a second
                // call before the next build skips this step.
                this.UpdateChartsPercentage();
            }
        }

        /// <summary>
        ///     Updated charts percentage.
        /// </summary>
        private void UpdateChartsPercentage()
        {
            // This overrides whatever Initialize decided: the view is shown only if
            // UpdateMemoryConsumptionValues returns true. When it returns false, the previous
            // chart items and refresh time stay as they were.
            this.ShowMemoryConsumptionView = base.UpdateMemoryConsumptionValues();

            if (this.ShowMemoryConsumptionView)
            {
                var totalProgramLines = base.ProgramLinesUsed + base.ProgramLinesAvailable;

                // Clearing before the total check means a non-positive total leaves this chart
                // empty rather than showing stale segments, and avoids dividing by zero.
                this._programLinesChartItems.Clear();
                if (totalProgramLines > 0)
                {
                    // Segments are added available first, then used, each as its share of the
                    // total times 100. For example, 300 used and 700 available give 70 and 30. The
                    // casts force floating-point division.
                    this._programLinesChartItems.Add(new BarChartItemViewModel { BackgroundColor = ProgramLinesAvailableColor, Percentage = ((double)base.ProgramLinesAvailable / (double)totalProgramLines) * 100 });
                    this._programLinesChartItems.Add(new BarChartItemViewModel { BackgroundColor = ProgramLinesUsedColor, Percentage = ((double)base.ProgramLinesUsed / (double)totalProgramLines) * 100 });
                }

                var totalFastMemory = base.FastProgramData + base.FastConfigurationSystemData + base.FastDataMemoryAvailable;
                this._fastMemoryChartItems.Clear();
                if (totalFastMemory > 0)
                {
                    this._fastMemoryChartItems.Add(new BarChartItemViewModel { BackgroundColor = FastDataMemoryAvailableColor, Percentage = (base.FastDataMemoryAvailable / totalFastMemory) * 100 });
                    this._fastMemoryChartItems.Add(new BarChartItemViewModel { BackgroundColor = FastConfigurationSystemDataColor, Percentage = (base.FastConfigurationSystemData / totalFastMemory) * 100 });
                    this._fastMemoryChartItems.Add(new BarChartItemViewModel { BackgroundColor = FastProgramDataColor, Percentage = (base.FastProgramData / totalFastMemory) * 100 });
                }

                var totalMainMemory = base.ProgramData + base.ObjectsConfiguration + base.SimpleObjects + base.Display + base.DataMemoryAvailable;
                this._mainMemoryChartItems.Clear();
                if (totalMainMemory > 0)
                {
                    this._mainMemoryChartItems.Add(new BarChartItemViewModel { BackgroundColor = DataMemoryAvailableColor, Percentage = (base.DataMemoryAvailable / totalMainMemory) * 100 });
                    this._mainMemoryChartItems.Add(new BarChartItemViewModel { BackgroundColor = DisplayColor, Percentage = (base.Display / totalMainMemory) * 100 });
                    this._mainMemoryChartItems.Add(new BarChartItemViewModel { BackgroundColor = SimpleObjectsColor, Percentage = (base.SimpleObjects / totalMainMemory) * 100 });
                    this._mainMemoryChartItems.Add(new BarChartItemViewModel { BackgroundColor = ObjectsConfigurationColor, Percentage = (base.ObjectsConfiguration / totalMainMemory) * 100 });
                    // The program-data segment is not computed from ProgramData. It is 100 minus
                    // the four segments already added, so the bar's segments add up to 100. For
                    // example, shares of 50, 10, 10 and 10 leave 20.
                    this._mainMemoryChartItems.Add(new BarChartItemViewModel { BackgroundColor = ProgramDataColor, Percentage = 100 - this._mainMemoryChartItems.Sum(m => m.Percentage) });
                }

                this._metadataChartItems.Clear();
                // Metadata percentages are taken against the Metadata value itself, not against
                // used plus available. These segments reuse the program-lines brushes.
                if (base.Metadata > 0)
                {
                    this._metadataChartItems.Add(new BarChartItemViewModel { BackgroundColor = ProgramLinesAvailableColor, Percentage = (base.MetadataAvailable / base.Metadata) * 100 });
                    this._metadataChartItems.Add(new BarChartItemViewModel { BackgroundColor = ProgramLinesUsedColor, Percentage = (base.MetadataUsed / base.Metadata) * 100 });
                }

                // Recorded only after a successful rebuild; Initialize compares it with the
                // project's last build time.
                this.LastInitializeDateTime = DateTime.Now;
            }
        }

        /// <summary>
        ///     Called when on current project PropertyChanged.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void OnCurrentProjectPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // An online change is charted at once when no operation is running; otherwise it is
            // remembered and charted when OperationInProgress becomes false. Nothing happens when
            // any error message exists or when HasOnlineChange became false.
            if (args.PropertyName == "HasOnlineChange" && base.CurrentProject.HasOnlineChange)
            {
                var debugMessageService = ServiceLocator.Current.GetInstance<IDebugMessageService>();
                if (!debugMessageService.AllMessagesError.Any())
                {
                    if (!this.ApplicationContext.OperationInProgress)
                    {
                        this.UpdateChartsPercentage();
                    }
                    else
                    {
                        this._onlineChangeHasBeenSent = true;
                    }
                }   
            }
            else if (args.PropertyName == "LastBuildDateTime")
            {
                // A new build never refreshes from this handler, even with no operation running.
                // The refresh waits for the next transition of OperationInProgress to false.
                this._compilationHasBeenLaunch = true;
            }
        }

        private void ApplicationContextOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "OperationInProgress" && !this.ApplicationContext.OperationInProgress)
            {
                // This path calls UpdateChartsPercentage without the built and error checks that
                // Initialize performs, so visibility here depends only on the base class result.
                if (this._compilationHasBeenLaunch || this._onlineChangeHasBeenSent)
                {
                    // If it's the result of a compilation or an online change, update chart
                    this.UpdateChartsPercentage();

                    // Both flags are reset after the refresh whether or not it succeeded, so one
                    // finished operation consumes every pending build or online change.
                    this._compilationHasBeenLaunch = false;
                    this._onlineChangeHasBeenSent = false;
                }
            }
        }

        #endregion
    }
}
