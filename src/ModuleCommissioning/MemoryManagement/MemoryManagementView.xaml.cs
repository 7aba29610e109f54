using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.MemoryManagement;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Views;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Popups;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;
using DialogResult = System.Windows.Forms.DialogResult;
using DialogBox = JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.MessageDialogBox;
using DialogButtons = JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogButtons;
using DialogIcon = JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogIcon;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.MemoryManagement
{
    /// <summary>
    /// Represents the MemoryManagement view user control.
    /// </summary>
    public partial class MemoryManagementView : UserControl, IMemoryManagementView
    {
        PopupWindows _report;
        MemoryManagementPresenter _presenter;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the MemoryManagementView class.
        /// </summary>
        public MemoryManagementView()
        {
            InitializeComponent();
            Loaded += MemoryManagementViewLoaded;
        }
        #endregion

        /// <summary>
        /// Set the PresenterCommon so we can access common commands.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void MemoryManagementViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            _presenter = DataContext as MemoryManagementPresenter;
            if (_presenter != null)
            {
                _presenter.OnViewLoaded(this);
            }
        }

        /// <summary>
        /// Get folder where files have been saved.
        /// </summary>
        /// <returns>Returns path to save files.</returns>
        public string GetFolder()
        {
            var fileBrowserDialog = new FolderBrowserDialog();
            fileBrowserDialog.Reset();
            fileBrowserDialog.ShowNewFolderButton = true;
            string path = UserDataHelper.RetrieveLastFolderDialogPath();
            if (System.IO.Directory.Exists(path))
            {
                fileBrowserDialog.SelectedPath = path;
            }

            DialogResult result = fileBrowserDialog.ShowDialog();
            Focus();
            UserDataHelper.StoreLastFolderDialogPath(fileBrowserDialog.SelectedPath);

            if (result != DialogResult.OK)
            {
                return null;
            }

            return fileBrowserDialog.SelectedPath;
        }

        /// <summary>
        /// Get source file.
        /// </summary>
        /// <param name="filter">Selected filter</param>
        /// <returns>Name of file</returns>
        public string GetSourceFile(string filter)
        {
            var fileDialogBrowserDialog = new OpenFileDialog { CheckFileExists = true, CheckPathExists = true, Multiselect = false, Filter = filter };
            DialogResult result = fileDialogBrowserDialog.ShowDialog();
            Focus();
            if (result != DialogResult.OK)
            {
                return null;
            }

            return fileDialogBrowserDialog.FileName;
        }

        /// <summary>
        /// Get firmware source file.
        /// </summary>
        /// <returns>Name of firmware file</returns>
        public string GetFirmwareFile()
        {
            var fileDialogBrowserDialog = new OpenFileDialog
            {
                CheckFileExists = true,
                CheckPathExists = true,
                Multiselect = false,
                Filter = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.FilterFirmwareFile +
                                            JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.FirmwareExtensionFilter
            };

            DialogResult result = fileDialogBrowserDialog.ShowDialog();
            Focus();
            if (result != DialogResult.OK)
            {
                return null;
            }

            return fileDialogBrowserDialog.FileName;
        }

        /// <summary>
        /// Shows a popup containing the report
        /// </summary>
        /// <param name="file">displayed file path</param>
        public void ShowReport(string file = "")
        {
            _report = new PopupWindows
            {
                Owner = System.Windows.Application.Current.MainWindow,
                WindowStyle = System.Windows.WindowStyle.None,
                ResizeMode = System.Windows.ResizeMode.NoResize,
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner,
                SizeToContent = System.Windows.SizeToContent.WidthAndHeight,
                Title =
                    string.Format(
                        JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.ReportHeader, file.Truncate(60, "..."))
            };
            // Creates a reportView
            _report.PopupContent = new ReportView(_report) { Messages = _presenter.ResultsReport, AllowSave = false };
            new HelpSubscriptionHelper(_report).SubscribeF1ToHelp();
            // Displays the popup
            _report.ShowDialog();
        }

        /// <summary>
        /// Close view
        /// </summary>
        public void CloseView()
        {
            if (_report != null && _report.IsVisible)
            {
                _report.InputBindings.Clear();
                _report.CommandBindings.Clear();
                _report.Close();
            }
        }

        /// <summary>
        /// Display password view when password is needed to get CPU attached and you want to check structure.
        /// </summary>
        /// <param name="protection">Application protection</param>
        /// <returns>Password was ok or not.</returns>
        public bool AskPassword(ProjectProtection protection)
        {
            var cursor = CustomerSoftware.Pace.ShellToolkit.Controls.Input.SECursor.OverrideCursor;
            CustomerSoftware.Pace.ShellToolkit.Controls.Input.SECursor.OverrideCursor = null;
            PopupWindows popupWindow = new PopupWindows
            {
                Owner = System.Windows.Application.Current.MainWindow,
                WindowStyle = System.Windows.WindowStyle.None,
                Height = 300,
                Width = 500,
                ResizeMode = System.Windows.ResizeMode.NoResize,
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner,
                Title = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.lblEnterProjectPasswordTitle,
            };

            PasswordView view = new PasswordView() { PopupContainer = popupWindow, Protection = protection };
            PasswordLockPresenter presenter = new PasswordLockPresenter() { AttachedView = view };
            view.DataContext = presenter;
            // Inject content inside empty popupWindow
            popupWindow.PopupContent = view;

            new HelpSubscriptionHelper(popupWindow).SubscribeF1ToHelp();
            // Show view
            popupWindow.ShowDialog();
            CustomerSoftware.Pace.ShellToolkit.Controls.Input.SECursor.OverrideCursor = cursor;
            return view.Unlocked ? true : false;
        }

        /// <summary>
        /// Displays a popup with the given message
        /// </summary>
        /// <param name="message">
        /// The displayed message.
        /// </param>
        /// <param name="title">
        /// The title of the popup.
        /// </param>
        /// <param name="level">
        /// The information level.
        /// </param>
        public void Display(string message, string title, InformationLevel level)
        {
            DialogIcon dialogIcon;
            switch (level)
            {
                case InformationLevel.Information:
                    dialogIcon = DialogIcon.Information;
                    break;
                case InformationLevel.Warning:
                case InformationLevel.Error:
                    dialogIcon = DialogIcon.Warning;
                    break;
                default:
                    dialogIcon = DialogIcon.None;
                    break;
            }

            DialogBox.ShowDialog(title, message, string.Empty, dialogIcon, DialogButtons.Ok);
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
            throw new NotSupportedException();
        }

        /// <summary>
        /// Shows and manages the report
        /// </summary>
        /// <param name="messages">The enumeration of report messages</param>
        /// <param name="reportName">The name of the report in order to propose a correct filename</param>
        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            ReportMessageHelper.ShowReportMessages(messages, System.Windows.Application.Current.MainWindow, reportName, allowSave);
        }
    }
}
