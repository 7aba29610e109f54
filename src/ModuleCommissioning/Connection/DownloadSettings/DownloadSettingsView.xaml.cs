/*
 * A user control that shows the download settings, bound to a DownloadSettingsPresenter, and
 * registers itself as that presenter's attached view. Of the view interface it only carries out
 * closing: the message, question and report methods throw NotSupportedException, and
 * NotifyClosePopup forwards to the commissioning view that owns the popup.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection.DownloadSettings
{
    using System.Collections.Generic;
    using System.Windows.Controls;

    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;

    /// <summary>
    ///  Interaction logic for DownloadSettingsView.xaml.
    /// </summary>
    public partial class DownloadSettingsView : UserControl, IDownloadSettingsView
    {
        /// <summary>
        /// The commission view
        /// </summary>
        private readonly IModuleCommissioningView _commissioningView;        

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadSettingsView"/> class.
        /// </summary>
        /// <param name="commissioningView">The commission view.</param>
        /// <param name="downloadSettingsPresenter">The download settings presenter.</param>
        public DownloadSettingsView(IModuleCommissioningView commissioningView, DownloadSettingsPresenter downloadSettingsPresenter)
        {
            // The XAML tree is built before the DataContext is set so bindings resolve against the
            // presenter; registering this control as AttachedView lets the presenter reach the
            // IDownloadSettingsView methods below.
            this.InitializeComponent();
            this._commissioningView = commissioningView;
            this.DataContext = downloadSettingsPresenter;
            downloadSettingsPresenter.AttachedView = this;
        }

        /// <summary>
        /// Displays the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="title">The title.</param>
        /// <param name="level">The level.</param>
        /// <exception cref="System.NotSupportedException">Not used in this view.</exception>
        public void Display(string message, string title, InformationLevel level)
        {
            // Any call that routes a message through this view ends in NotSupportedException, so
            // callers must not depend on this path.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Asks the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="title">The title.</param>
        /// <param name="level">The level.</param>
        /// <param name="possibleResponses"> Possible Responses buttons to be shwon on the dialog box.</param>
        /// <returns>The question response.</returns>
        /// <exception cref="System.NotSupportedException">Not used in this view.</exception>
        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            // Throws like Display; no QuestionResponses value is ever returned.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Show the report messages.
        /// </summary>
        /// <param name="messages">The list of messages.</param>
        /// <param name="reportName">Name of the report.</param>
        /// <param name="allowSave">if set to <c>true</c> if allowSave.</param>
        /// <exception cref="System.NotSupportedException">Not used in this view.</exception>
        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            // Throws regardless of allowSave; reports cannot be shown through this view.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Closes the Download Settings popup.
        /// </summary>
        public void NotifyClosePopup()
        {
            // The commissioning view may be null, in which case the close request is silently
            // dropped.
            if (this._commissioningView != null)
            {
                this._commissioningView.CloseDownloadSettingsWindow();
            }
        }
    }
}
