/*
 * Hosts the RTC time screen and acts as its IRtcTimeView. Once loaded, it hands itself to the
 * RtcTimePresenter found in its DataContext, then shows that presenter's messages and reports
 * through dialog helpers.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.RtcTimeManagement
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
    using Business.Controllers.CommonView;
    using Business.Controllers.ModuleCommissioning.RtcTime;
    using Helpers;
    using Presenters.Common;

    /// <summary>
    /// Interaction logic for RtcTimeView.xaml
    /// </summary>
    public partial class RtcTimeView : IRtcTimeView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RtcTimeView" /> class.
        /// </summary>
        public RtcTimeView()
        {
            this.InitializeComponent();
            // The presenter is attached on Loaded rather than here, so a DataContext set after
            // construction is still picked up.
            this.Loaded += this.RtcTimeViewLoaded;
        }

        private void RtcTimeViewLoaded(object sender, RoutedEventArgs e)
        {
            RtcTimePresenter presenter = this.DataContext as RtcTimePresenter;

            // Any other DataContext, or none, leaves no view attached to a presenter.
            if (presenter != null)
            {
                presenter.OnViewLoaded(this);
            }
        }

        public void Display(string message, string title, JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.InformationLevel level)
        {
            // Only the title and message are passed on. The level argument is ignored and the
            // dialog's third argument is an empty string.
            MessageDialogBox.ShowDialog(title, message, string.Empty);
        }

        public JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.QuestionResponses Ask(string message, string title, JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.InformationLevel level, JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.QuestionResponses possibleResponses)
        {
            // Every call to Ask throws, so this view cannot put questions to the user.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Shows the report messages.
        /// </summary>
        /// <param name="messages">The messages.</param>
        /// <param name="reportName">Name of the report.</param>
        /// <param name="allowSave">if set to true allow save.</param>
        public void ShowReportMessages(System.Collections.Generic.IEnumerable<JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.ReportMessage> messages, string reportName, bool allowSave = false)
        {
            // Reports are shown owned by the application's main window, not by this view.
            ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
        }
    }
}
