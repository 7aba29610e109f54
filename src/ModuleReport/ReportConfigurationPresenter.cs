/*
 * Builds a tree of report sections from the report manager's sub report definitions, and keeps
 * each section's on/off state and options in the current project's report configuration. The view
 * passes tree selection to SelectedItem, which loads the chosen section's option title, labels and
 * default. The option properties then read and write the configuration entry whose id matches the
 * selected item, and create it on the first write. Margins are stored in hundredths of an inch and
 * are converted to and from the chosen display unit on every get and set. Activation changes
 * arrive through a Prism event subscription, which is dropped while a new project is loaded and on
 * dispose.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Drawing.Printing;
    using System.Linq;
    using Business.Controllers.ModuleReport;
    using global::JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
    using Entities.Report;
    using Events.Report;
    using Microsoft.Practices.Prism.Events;
    using Presenters.Common;
    using ViewModels;

    #endregion

    /// <summary>
    /// Class ReportConfigurationPresenter
    /// </summary>
    internal class ReportConfigurationPresenter : ReportViewController
    {
        /// <summary>
        /// Items list
        /// </summary>
        private readonly ObservableCollection<ReportTreeItemViewModel> _itemsList;

        /// <summary>
        /// Selected item
        /// </summary>
        private ReportTreeItemViewModel _selectedItem;
        /// <summary>
        /// Fallback for PrintOnlyUsedData while the project holds no entry for the selected
        /// section; SelectedItem resets it to the section's UsedOnlyByDefault.
        /// </summary>
        private bool _printOnlyUsedData;
        private string _printOnlyUsedDataTitle;
        /// <summary>
        /// Value ParameterBoolValue reports while the selected section has no configuration entry.
        /// </summary>
        private bool _parameterBoolDefaultValue;
        private string _parameterBoolLabel;
        private string _parameterBoolLabelForTrue;
        private string _parameterBoolLabelForFalse;
        private List<PaperKind> _paperKinds;
        private List<KeyValuePair<string, global::DevExpress.XtraReports.UI.ReportUnit>> _reportUnits;

        /// <summary>
        /// Gets the items list.
        /// </summary>
        public ObservableCollection<ReportTreeItemViewModel> ItemsList
        {
            get { return _itemsList; }
        }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        public ReportTreeItemViewModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                // Options reload only on a real change. The field is assigned before the lookup
                // because SelectedReportId reads it, so the lookup finds the newly chosen section.
                if (_selectedItem != value)
                {
                    _selectedItem = value;
                    // Null when no definition has this id; then the option title and labels keep
                    // their previous values and only the notifications below are raised.
                    var subReport = ReportManager.SearchSubReport(SelectedReportId);

                    if (subReport != null)
                    {
                        // A data selection with a resource key takes precedence over a boolean
                        // parameter; a section with neither leaves the previous title and labels
                        // in place.
                        if (subReport.DataSelection != null && !string.IsNullOrEmpty(subReport.DataSelection.KeyName))
                        {
                            PrintOnlyUsedDataTitle = LocalizationResources.ResourceManager.GetString(subReport.DataSelection.KeyName);

                            //if the default value of used only data differs, take the sub report default
                            if (_printOnlyUsedData != subReport.DataSelection.UsedOnlyByDefault)
                            {
                                // The field is written directly, so no configuration entry is
                                // created.
                                _printOnlyUsedData = subReport.DataSelection.UsedOnlyByDefault;
                            }

                            // The view re-reads the getter, which prefers this section's saved
                            // entry, whether or not the default changed.
                            RaisePropertyChanged("PrintOnlyUsedData");

                        }
                        else if (subReport.ParameterBool != null)
                        {
                            ParameterBoolLabel = subReport.ParameterBool.Label;
                            ParameterBoolLabelForTrue = subReport.ParameterBool.LabelForTrue;
                            ParameterBoolLabelForFalse = subReport.ParameterBool.LabelForFalse;
                            _parameterBoolDefaultValue = subReport.ParameterBool.DefaultValue;
                            SubReportConfiguration subReportConfiguration = CurrentProject.ReportConfiguration.SearchSubReportConfiguration(SelectedReportId);
                            // Assigning through the property runs its setter, which adds an
                            // activated entry for this section when none exists, so after
                            // selection the project holds one storing the value. The boolean is
                            // kept in the entry's PrintOnlyUsedData slot, the same slot the
                            // data-selection option uses.
                            ParameterBoolValue = (subReportConfiguration != null) ? subReportConfiguration.PrintOnlyUsedData : _parameterBoolDefaultValue;
                            // The setter raises nothing when the entry already holds the value,
                            // so the view is told of the newly selected section's value here.
                            RaisePropertyChanged("ParameterBoolValue");
                        }
                    }
                    // SelectedReportId has no setter, so its dependents are notified here.
                    RaisePropertyChanged("SelectedReportId");
                    RaisePropertyChanged("SelectedItem");
                }
            }
        }

        public Guid SelectedReportId
        {
            get
            {
                // Guid.Empty when nothing is selected; lookups and entries created by the option
                // setters then use that id.
                return SelectedItem == null ? new Guid() : SelectedItem.Id;
            }
        }

        public bool PrintOnlyUsedData
        {
            get
            {
                // A saved entry wins over the in-memory default, so a choice already stored in the
                // project is shown again when the section is reselected.
                var subReport = CurrentProject.ReportConfiguration.SubReportConfigurations.FirstOrDefault(c => c.Id == SelectedReportId);
                return subReport == null ? _printOnlyUsedData : subReport.PrintOnlyUsedData;
            }
            set
            {
                var subReport = CurrentProject.ReportConfiguration.SubReportConfigurations.FirstOrDefault(c => c.Id == SelectedReportId);

                // First write for this section: an entry is created and marked activated, so
                // storing an option does not switch the section off.
                if (subReport == null)
                {
                    subReport = new SubReportConfiguration {Id = SelectedReportId, IsActivated = true};
                   
                    CurrentProject.ReportConfiguration.SubReportConfigurations.Add(subReport);
                }


                if (subReport.PrintOnlyUsedData != value)
                {
                    subReport.PrintOnlyUsedData = value;
                    RaisePropertyChanged("PrintOnlyUsedData");
                }
            }
        }

        public string PrintOnlyUsedDataTitle
        {
            get
            {
                return _printOnlyUsedDataTitle;
            }
            set
            {
                _printOnlyUsedDataTitle = value;
                RaisePropertyChanged("PrintOnlyUsedDataTitle");
            }
        }

        public bool ParameterBoolValue
        {
            get
            {
                var subReport = CurrentProject.ReportConfiguration.SearchSubReportConfiguration(SelectedReportId);
                // Reads the same PrintOnlyUsedData slot as PrintOnlyUsedData, found through the
                // configuration's own search method.
                return ((subReport != null) ? subReport.PrintOnlyUsedData : _parameterBoolDefaultValue);
            }
            set
            {
                var subReport = CurrentProject.ReportConfiguration.SearchSubReportConfiguration(SelectedReportId);

                if (subReport == null)
                {
                    subReport = new SubReportConfiguration {Id = SelectedReportId, IsActivated = true};
                    if (CurrentProject.ReportConfiguration.SubReportConfigurations != null)
                    {
                        CurrentProject.ReportConfiguration.SubReportConfigurations.Add(subReport);
                    }
                    
                }

                if (subReport.PrintOnlyUsedData != value)
                {
                    subReport.PrintOnlyUsedData = value;
                    RaisePropertyChanged("ParameterBoolValue");
                }
            }
        }

        public string ParameterBoolLabel
        {
            get
            {
                return _parameterBoolLabel;
            }
            set
            {
                _parameterBoolLabel = value;
                RaisePropertyChanged("ParameterBoolLabel");
            }
        }

        public string ParameterBoolLabelForTrue
        {
            get
            {
                return _parameterBoolLabelForTrue;
            }
            set
            {
                if (_parameterBoolLabelForTrue != value)
                {
                    _parameterBoolLabelForTrue = value;
                    RaisePropertyChanged("ParameterBoolLabelForTrue");
                }
            }
        }

        public string ParameterBoolLabelForFalse
        {
            get
            {
                return _parameterBoolLabelForFalse;
            }
            set
            {
                _parameterBoolLabelForFalse = value;
                RaisePropertyChanged("ParameterBoolLabelForFalse");
            }
        }

        public PageSetup PageSetup
        {
            get
            {
                // The project's own object is returned, so bound paper-size edits change the
                // project directly.
                return CurrentProject.ReportConfiguration.PageSetup;
            }
        }

        private double GetMarginDisplayValue(double value)
        {
            // Stored margins are in hundredths of an inch: the value is divided by 100 for inches,
            // or multiplied by 25.4 first for millimetres. Example: a stored 100 shows as 1 in
            // inches and as 25.4 in millimetres.
            return ((CurrentProject.ReportConfiguration.PageSetup.ReportUnit == global::DevExpress.XtraReports.UI.ReportUnit.HundredthsOfAnInch ? value : value*(25.4)))/100;
        }

        private double GetMarginValueInHundredthsOfAnInch(double value)
        {
            // Inverse of GetMarginDisplayValue: a millimetre entry of 25.4 becomes 1 inch and is
            // stored as 100, and an inch entry of 1 also stores 100.
            return (CurrentProject.ReportConfiguration.PageSetup.ReportUnit == global::DevExpress.XtraReports.UI.ReportUnit.HundredthsOfAnInch ? value : value / (25.4)) * 100;
        }

        private double GetMarginValueHeldToMaximum(double value, double oppositeMargin)
        {
            // A typed margin is held to its slider's maximum (MaxMarginConverter): two opposite
            // margins sum to at most MAX_MARGIN_SUM_HUNDREDTHS_OF_AN_INCH, none when the opposite
            // one already passes it.
            double maximum = MarginHelper.MAX_MARGIN_SUM_HUNDREDTHS_OF_AN_INCH > oppositeMargin ? MarginHelper.MAX_MARGIN_SUM_HUNDREDTHS_OF_AN_INCH - oppositeMargin : 0;
            return Math.Min(GetMarginValueInHundredthsOfAnInch(value), maximum);
        }

        public global::DevExpress.XtraReports.UI.ReportUnit ReportUnit
        {
            get
            {
                return CurrentProject.ReportConfiguration.PageSetup.ReportUnit;
            }
            set
            {
                // Only the unit changes and the stored margins stay in hundredths of an inch; the
                // four margin notifications make the view re-read them, converted to the new unit.
                if (CurrentProject.ReportConfiguration.PageSetup.ReportUnit != value)
                {
                    CurrentProject.ReportConfiguration.PageSetup.ReportUnit = value;
                    RaisePropertyChanged("ReportUnit");
                    // need to change value of all numeric controls
                    RaisePropertyChanged("Top");
                    RaisePropertyChanged("Bottom");
                    RaisePropertyChanged("Left");
                    RaisePropertyChanged("Right");
                }
            }
        }

        public double Top
        {
            get
            {
                return GetMarginDisplayValue(CurrentProject.ReportConfiguration.PageSetup.Top);
            }
            set
            {
                // The value is converted before storing, so the stored margin stays in hundredths
                // of an inch whatever unit is shown, and held to the slider's maximum; Bottom,
                // Left and Right follow the same rule.
                CurrentProject.ReportConfiguration.PageSetup.Top = GetMarginValueHeldToMaximum(value, CurrentProject.ReportConfiguration.PageSetup.Bottom);
                RaisePropertyChanged("Top");
            }
        }

        public double Bottom
        {
            get
            {
                return GetMarginDisplayValue(CurrentProject.ReportConfiguration.PageSetup.Bottom);
            }
            set
            {
                CurrentProject.ReportConfiguration.PageSetup.Bottom = GetMarginValueHeldToMaximum(value, CurrentProject.ReportConfiguration.PageSetup.Top);
                RaisePropertyChanged("Bottom");
            }
        }

        public double Left
        {
            get
            {
                return GetMarginDisplayValue(CurrentProject.ReportConfiguration.PageSetup.Left);
            }
            set
            {
                CurrentProject.ReportConfiguration.PageSetup.Left = GetMarginValueHeldToMaximum(value, CurrentProject.ReportConfiguration.PageSetup.Right);
                RaisePropertyChanged("Left");
            }
        }

        public double Right
        {
            get
            {
                return GetMarginDisplayValue(CurrentProject.ReportConfiguration.PageSetup.Right);
            }
            set
            {
                CurrentProject.ReportConfiguration.PageSetup.Right = GetMarginValueHeldToMaximum(value, CurrentProject.ReportConfiguration.PageSetup.Left);
                RaisePropertyChanged("Right");
            }
        }

        public List<PaperKind> PaperKinds
        {
            // Built on first read and then reused; only these four sizes are offered.
            get { return _paperKinds ?? (_paperKinds = new List<PaperKind> { PaperKind.A4, PaperKind.A3, PaperKind.Letter, PaperKind.Legal }); }
        }

        public List<KeyValuePair<string, global::DevExpress.XtraReports.UI.ReportUnit>> ReportUnits
        {
            get { return _reportUnits ?? (_reportUnits = new List<KeyValuePair<string, global::DevExpress.XtraReports.UI.ReportUnit>> 
            { 
                // Each pair holds a localized label and its unit. The margin conversion treats any
                // unit other than HundredthsOfAnInch as millimetres.
                new KeyValuePair<string, global::DevExpress.XtraReports.UI.ReportUnit>(LocalizationResources.ReportUnitInches, global::DevExpress.XtraReports.UI.ReportUnit.HundredthsOfAnInch),
                new KeyValuePair<string, global::DevExpress.XtraReports.UI.ReportUnit>(LocalizationResources.ReportUnitMillimeters, global::DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter)
            }); }
        }

        #region Constructors and Destructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportConfigurationPresenter"/> class.
        /// </summary>
        public ReportConfigurationPresenter()
        {
            _itemsList = new ObservableCollection<ReportTreeItemViewModel>();

            //Create the root report tree item
            var report = new ReportTreeItemViewModel(LocalizationResources.taskReport)
            {
                IsSelected = true,
                IsExpanded = true
            };

            // The definitions come from the report manager, not from the project, so the tree has
            // the same shape for every project and only the activation flags differ.
            AddSubReportItem(report, ReportManager.Instance.Configuration.SubReports);

            _itemsList.Add(report);

            // Runs after the whole tree is built, so nested items also get their flags from the
            // project.
            Refresh(_itemsList);

            // Loads the root's options through the SelectedItem setter once the tree and its flags
            // are in place.
            SelectedItem = report;

            //Subscribe to subreport activation changed event
            PresenterHelper.Suscribe<SubReportActivationChangedEvent, SubReportActivationChangedEventArgs>(OnSubReportActivationChanged, ThreadOption.UIThread);
        }
        #endregion

        private void OnSubReportActivationChanged(SubReportActivationChangedEventArgs subReportActivationChangedEventArgs)
        {
            // Writes the new on/off state into the project. When no entry has the event's id, one
            // is created with that id and its other fields left at their defaults.
            var subReport = CurrentProject.ReportConfiguration.SubReportConfigurations.FirstOrDefault(s => s.Id == subReportActivationChangedEventArgs.Id);
            if (subReport == null)
            {
                subReport = new SubReportConfiguration
                {
                    Id = subReportActivationChangedEventArgs.Id
                };
                CurrentProject.ReportConfiguration.SubReportConfigurations.Add(subReport);
            }

            subReport.IsActivated = subReportActivationChangedEventArgs.IsActivated;
        }

        protected override void OnCurrentProjectChanged(object sender, EventArgs args)
        {
            // The handler is detached while the tree is reloaded for the new project and
            // reattached at the end, so activation events published during the reload are not
            // written into the new configuration.
            PresenterHelper.Unsuscribe<SubReportActivationChangedEvent, SubReportActivationChangedEventArgs>(OnSubReportActivationChanged);

            Refresh(ItemsList);
            var firstTreeItem = ItemsList.FirstOrDefault();

            if (firstTreeItem != null)
            {
                firstTreeItem.IsSelected = true;
                SelectedItem = firstTreeItem;
            }
            // The root may already be selected, so every binding (the page setup included) re-reads
            // the new project through the base's notification.
            base.OnCurrentProjectChanged(sender, args);
            PresenterHelper.Suscribe<SubReportActivationChangedEvent, SubReportActivationChangedEventArgs>(OnSubReportActivationChanged, ThreadOption.UIThread);
        }

        /// <summary>
        /// Refreshes the specified items.
        /// </summary>
        /// <param name="items">The items.</param>
        private void Refresh(IEnumerable<ReportTreeItemViewModel> items)
        {
            if (items != null)
            {
                foreach (var item in items)
                {
                    var sub = CurrentProject.ReportConfiguration.SubReportConfigurations.FirstOrDefault(s => s.Id == item.Id);
                    // A section with no entry in the project counts as activated. Example: an
                    // entry with IsActivated false turns that item off, while a missing entry
                    // leaves it on.
                    item.IsActivated = sub == null || sub.IsActivated;
                    if (item.Children.Count > 0)
                    {
                        // Recurses depth-first into children; items without children end the
                        // recursion.
                        Refresh(item.Children);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the sub report item.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="subReports">The sub reports.</param>
        private void AddSubReportItem(ReportTreeItemViewModel parent, IEnumerable<SubReport> subReports)
        {
            if (subReports != null)
            {
                // Sections flagged HideInReportSetting are skipped together with their whole
                // subtree.
                foreach (var node in subReports.Where(s => !s.HideInReportSetting))
                {
                    var treeitem = new ReportTreeItemViewModel(node) { Parent = parent };
                    if (node.Children.Count > 0)
                    {
                        // The item's children are filled in before the item is attached to its
                        // parent.
                        AddSubReportItem(treeitem, node.Children);
                    }
                    parent.Children.Add(treeitem);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // On explicit disposal only, the event subscription is dropped so the aggregator no
            // longer calls into this presenter; the base class is disposed in both cases.
            if (disposing)
            {
                //Unsubscribe to subreport activation changed event
                PresenterHelper.Unsuscribe<SubReportActivationChangedEvent, SubReportActivationChangedEventArgs>(OnSubReportActivationChanged);
            }

            base.Dispose(disposing);
        }
    }
}
