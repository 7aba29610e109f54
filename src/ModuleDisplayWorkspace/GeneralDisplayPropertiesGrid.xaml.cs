/*
 * Code-behind for the general display properties grid. The constructor fills the date format, time
 * format and home page combo boxes and selects the first entry of each. The control also keeps the
 * DisplayEditorPresenter it receives as DataContext. The home page list is read from the static
 * DisplayEditorPresenter.GeneralParameters, so it is available before any presenter is bound.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace {
    using System.Windows;
    using System.Windows.Controls;

    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
    using System.Collections.Generic;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;

    /// <summary>
    /// Interaction logic for GeneralDisplayPropertiesGrid.xaml
    /// </summary>
    public partial class GeneralDisplayPropertiesGrid : UserControl, ICommonView {
        #region ATTRIBUTE
        /// <summary>
        /// Set only when DataContext changes to a DisplayEditorPresenter; a later null or
        /// non-presenter DataContext leaves the previous presenter in place.
        /// </summary>
        private DisplayEditorPresenter _presenter;
        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralDisplayPropertiesGrid"/> class.
        /// </summary>
        public GeneralDisplayPropertiesGrid() {
            this.InitializeComponent();
            cb_date.ItemsSource = System.Enum.GetValues(typeof(DateFormat));
            cb_time.ItemsSource = System.Enum.GetValues(typeof(TimeFormat));
            // The cast requires the "OperatingAppHomePage" property to be a ComboBoxProperty; any
            // other type throws InvalidCastException here, during construction.
            cb_homePage.ItemsSource = ((ComboBoxProperty)DisplayEditorPresenter.GeneralParameters.Property("OperatingAppHomePage")).AvailableItems;

            if (this.cb_date != null) {
                // Index 0 selects the first value returned by Enum.GetValues, so the combo box
                // starts with a value shown.
                cb_date.SelectedIndex = 0;
            }

            if (this.cb_time != null) {
                cb_time.SelectedIndex = 0;
            }

            if (this.cb_homePage != null) {
                cb_homePage.SelectedIndex = 0;
            }
        }
        #endregion

        #region OVERRIDE
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
            // The != tests compare object references, so a different presenter instance replaces
            // the cached one even when the two are equal by value.
            if (e.Property.Name == "DataContext" && e.NewValue != e.OldValue && e.NewValue != null && e.NewValue is DisplayEditorPresenter) {
                this._presenter = (DisplayEditorPresenter)e.NewValue;
            }

            base.OnPropertyChanged(e);
        }
        #endregion
        #region ICommonView Members

        public void Display(string message, string title, InformationLevel level) {
            throw new System.NotImplementedException();
        }

        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses) {
            throw new System.NotImplementedException();
        }

        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false) {
            throw new System.NotImplementedException();
        }
        #endregion
    }
}
