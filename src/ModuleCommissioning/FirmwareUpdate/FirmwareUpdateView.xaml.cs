using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.FirmwareUpdate;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using DialogResult = System.Windows.Forms.DialogResult;
using DialogBox = JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.MessageDialogBox;
using DialogButtons = JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogButtons;
using DialogIcon = JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogIcon;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.FirmwareUpdate
{
    /// <summary>
    /// Represents the FirmwareUpdate view user control.
    /// </summary>
    public partial class FirmwareUpdateView : UserControl, IFirmwareUpdateView
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the FirmwareUpdateView class.
        /// </summary>
        public FirmwareUpdateView()
        {
            InitializeComponent();
            Loaded += FirmwareUpdateViewLoaded;
        }
        #endregion

        /// <summary>
        /// Set the PresenterCommon so we can access common commands.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void FirmwareUpdateViewLoaded(object sender, RoutedEventArgs e)
        {
            var presenter = DataContext as FirmwareUpdatePresenter;
            if (presenter != null)
            {
                presenter.OnViewLoaded(this);
            }
        }

        /// <summary>
        /// Get path file.
        /// </summary>
        /// <returns>Return path where file select has been saved.</returns>
        public string GetPathFileToOpen()
        {
            var pathFileOpeDialog = new OpenFileDialog { CheckFileExists = false, CheckPathExists = true };
            DialogResult result = pathFileOpeDialog.ShowDialog();
            Focus();
            if (result == DialogResult.OK)
            {
                return pathFileOpeDialog.FileName;
            }

            return null;
        }

        /// <summary>
        /// Display information popup.
        /// </summary>
        /// <param name="message">Message to display</param>
        /// <param name="title">Title of popin</param>
        /// <param name="level">Information level</param>
        public void Display(string message, string title, InformationLevel level)
        {
            DialogBox.ShowDialog(title, message, string.Empty, DialogIcon.None, DialogButtons.Ok);
        }

        /// <summary>
        /// Popup a question with a custom list of responses.
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="title">Title</param>
        /// <param name="level">Information level</param>
        /// <param name="possibleResponses">Possible responses per question</param>
        /// <returns>User response by question</returns>
        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Shows and manages the report
        /// </summary>
        /// <param name="messages">The enumeration of report messages</param>
        /// <param name="reportName">The name of the report in order to propose a correct filename</param>
        public void ShowReportMessages(
            IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
        }
    }
}
