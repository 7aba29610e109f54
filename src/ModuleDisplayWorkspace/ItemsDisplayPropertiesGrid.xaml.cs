/*
 * Code-behind for the items display properties grid; besides loading its XAML content, it only
 * keeps the DisplayEditorPresenter that arrives as its DataContext.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    using System.Windows;
    using System.Windows.Controls;

    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
    using System.Collections.Generic;

    /// <summary>
    /// Interaction logic for ItemsDisplayPropertiesGrid.xaml
    /// </summary>
    public partial class ItemsDisplayPropertiesGrid : UserControl, ICommonView {

        #region ATTRIBUTE
        /// <summary>
        /// Replaced whenever DataContext changes to a different DisplayEditorPresenter; a null or
        /// other-typed DataContext keeps the old value.
        /// </summary>
        private DisplayEditorPresenter _presenter;
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemsDisplayPropertiesGrid"/> class.
        /// </summary>
        public ItemsDisplayPropertiesGrid()
        {
            this.InitializeComponent();
        }
        #endregion

        #region OVERRIDE
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
            // The is test already excludes null, so the as cast below cannot yield null.
            if (e.Property.Name == "DataContext" && e.NewValue is DisplayEditorPresenter && e.NewValue != e.OldValue) {
                this._presenter = e.NewValue as DisplayEditorPresenter;
            }

            // Calling the base keeps WPF's normal handling of every property change, including
            // those ignored above.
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
