/*
 * A WPF control for the connection screen of module commissioning. It forwards its load and focus
 * events to the presenter from ConnectionPresenter.Instance, and shows a wait cursor while the
 * application context reports an operation in progress. It opens modal popups for the IP address,
 * serial line and download settings. It keeps the last two popups in fields so their Close methods
 * can dismiss them. It also turns notification and question requests into message dialog boxes,
 * mapping QuestionResponses flags to button sets and mapping the pressed button back.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection.DownloadSettings;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input;
using InformationLevel = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.InformationLevel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection
{
    using Resources = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources;

    /// <summary>
    ///     Interaction logic for ConnectionView.xaml
    /// </summary>
    public partial class ConnectionView : UserControl, IModuleCommissioningView
    {
        #region Fields

        /// <summary>
        /// Set once in the constructor from ConnectionPresenter.Instance. The event handlers still
        /// check it for null before forwarding to it.
        /// </summary>
        private readonly ConnectionPresenter _presenter;
        /// <summary>
        /// Holds the latest serial line popup so CloseSerialLineConfigurationWindow can close it.
        /// It is replaced each time DisplaySerialLineConfiguration runs.
        /// </summary>
        private PopupWindows _modemConfigurationWindow;
        /// <summary>
        /// Holds the latest download settings popup for CloseDownloadSettingsWindow. It is replaced
        /// on each ShowDownloadSettingsWindow call.
        /// </summary>
        private PopupWindows _downloadSettingsWindow;

        #endregion

        #region Constructor

        public ConnectionView()
        {
            InitializeComponent();
            // Both Loaded and GotFocus call OnViewLoaded, so the presenter is told again whenever
            // focus enters the control. GotFocus is a bubbling routed event, so this includes
            // focus landing on any child.
            Loaded += ConnectionViewLoaded;
            GotFocus += OnGotFocus;

            _presenter = ConnectionPresenter.Instance;
            // Makes the wait cursor track the context's OperationInProgress flag for as long as
            // the view exists.
            _presenter.ApplicationContext.PropertyChanged += ApplicationContextOnPropertyChanged;
        }

        private void OnGotFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            if (_presenter != null)
                _presenter.OnViewLoaded(this);
        }

        private void ApplicationContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The match is on the literal property name, so renaming that property would silently
            // stop cursor updates.
            if (e.PropertyName == "OperationInProgress")
            {
                SetWaiting(_presenter.ApplicationContext.OperationInProgress);
            }
        }

        #endregion

        #region Private Methods

        private void ConnectionViewLoaded(object sender, RoutedEventArgs e)
        {
            // Focus is placed before the presenter is notified, so the presenter sees the view
            // with its default focus already set.
            SetFocus();
            if (_presenter != null)
            _presenter.OnViewLoaded(this);
        }

        #endregion

        #region ICommonView Members

        public string GetPathFileToSave()
        {
            throw new NotImplementedException();
        }

        public string GetPathFileToOpen()
        {
            throw new NotImplementedException();
        }

        public void SetFocus()
        {
            // Prefers the password box inside ConnectionMode. It falls back to the grid when that
            // part or its box has not been created, so focus always lands somewhere in the view.
            if (ConnectionMode != null && ConnectionMode.UserPasswordBox != null)
                ConnectionMode.UserPasswordBox.Focus();
            else
                contentGrid.Focus();
        }

        public void HideStartPage()
        {
            // empty because not necessary
        }

        #endregion

        #region IModuleCommissioningView Members

        /// <summary>
        /// Displays the commissioning window
        /// </summary>
        public void DisplayCommissioning()
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Displays the window of IP address configuration
        /// </summary>
        /// <param name="currentConnection"></param>
        public void DisplayIpAddressConfiguration(ConnectionController currentConnection)
        {
            // This popup is local and not kept in a field, so no Close method exists for it; only
            // the user can dismiss it.
            PopupWindows windows = new PopupWindows()
            {
                Owner = Application.Current.MainWindow,
                WindowStyle = WindowStyle.None,
                Height = 480,
                Width = 640,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Title = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.headerCommunicationParameter
            };

            var ipView = new IpAddressConfiguration(windows);
            // The controller itself is the DataContext, so bindings in the IP view read and write
            // the live connection directly.
            ipView.DataContext = currentConnection;

            windows.PopupContent = ipView;

            //Subscribe windows to contextual helper
            new HelpSubscriptionHelper(windows).SubscribeF1ToHelp();

            // ShowDialog blocks until the popup closes. The Focus call that follows then returns
            // keyboard focus to this view.
            windows.ShowDialog();

            //Focus on view
            Focus();
        }

        public void DisplaySerialLineConfiguration(ModemDeviceViewModel modemDeviceViewModel)
        {
            _modemConfigurationWindow = new PopupWindows()
            {
                Owner = Application.Current.MainWindow,
                WindowStyle = WindowStyle.None,
                Height = 660,
                Width = 600,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Title = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.headerModemConfiguration
            };

            var modemConfigurationView = new SerialLineConfigurationView();
            // A null view model gives a presenter built with its parameterless constructor instead
            // of one wrapping the modem device.
            var presenter = modemDeviceViewModel != null ? new SerialLineConfigurationPresenter(modemDeviceViewModel) : new SerialLineConfigurationPresenter();
            modemConfigurationView.DataContext = presenter;

            _modemConfigurationWindow.PopupContent = modemConfigurationView;

            //Subscribe windows to contextual helper
            new HelpSubscriptionHelper(_modemConfigurationWindow).SubscribeF1ToHelp();

            // While this modal call is blocked, CloseSerialLineConfigurationWindow can close the
            // window through the field. That ends the call and focus comes back here.
            _modemConfigurationWindow.ShowDialog();

            //Focus on view
            Focus();
        }

        public void CloseSerialLineConfigurationWindow()
        {
            // The null check covers a close request made before any serial line popup has been
            // shown.
            if (_modemConfigurationWindow != null)
                _modemConfigurationWindow.Close();
        }

        public void ShowDownloadSettingsWindow(ManagementLevel plcApplicationManagementLevel)
        {
            // The popup content is created inline: the view gets this control plus a presenter
            // built from the PLC application management level.
            _downloadSettingsWindow = new PopupWindows()
            {
                Owner = Application.Current.MainWindow,
                WindowStyle = WindowStyle.None,
                Height = 400,
                Width = 600,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Title = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.buttonDownloadSettingsContent,
                PopupContent = new DownloadSettingsView(this, new DownloadSettingsPresenter(plcApplicationManagementLevel))
            };

            //Subscribe windows to contextual helper
            new HelpSubscriptionHelper(_downloadSettingsWindow).SubscribeF1ToHelp();

            _downloadSettingsWindow.ShowDialog();
            //Focus on view
            Focus();
        }

        public void CloseDownloadSettingsWindow()
        {
            // The null check makes an early close request do nothing when no download settings
            // popup has been opened yet.
            if (_downloadSettingsWindow != null)
                _downloadSettingsWindow.Close();
        }

        #endregion

        #region IView members

        public void SetWaiting(bool isWaiting)
        {
            // Assigning null removes the override so the normal cursor returns.
            SECursor.OverrideCursor = isWaiting ? Cursors.Wait : null;
        }

        #endregion

        #region IUserNotification members

        /// <summary>
        /// Displays the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="title">The title.</param>
        /// <param name="level">The level.</param>
        public void Display(string message, string title, InformationLevel level)
        {
            // Information is the default, so the Information level and any unlisted level keep it.
            // Error and Fatal both use the Error icon.
            var icon = DialogIcon.Information;
            switch (level)
            {
                case InformationLevel.Warning:
                    icon = DialogIcon.Warning;
                    break;
                case InformationLevel.Error:
                    icon = DialogIcon.Error;
                    break;
                case InformationLevel.Fatal:
                    icon = DialogIcon.Error;
                    break;
            }
            // Only an Ok button is offered, so the dialog works as a plain acknowledgement.
            var result = MessageDialogBox.ShowDialog(title, message, string.Empty, icon, DialogButtons.Ok);
        }

        /// <summary>
        /// Asks the message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="title">The title.</param>
        /// <param name="level">The level.</param>
        /// <param name="possibleResponses">The possible responses.</param>
        /// <returns></returns>
        public QuestionResponses Ask(string message, string title, InformationLevel level,
                                     QuestionResponses possibleResponses)
        {
            // A request containing both Retry and Cancel takes this path regardless of other
            // flags. For example, Yes|Retry|Cancel gets the two-button Retry/Cancel dialog.
            if ((possibleResponses & QuestionResponses.Cancel) == QuestionResponses.Cancel && (possibleResponses & QuestionResponses.Retry) == QuestionResponses.Retry)
            {
                var retryCancelDialog = new DialogInformation();
                // The Retry caption is tied to the Ok result, which the check below translates
                // back into QuestionResponses.Retry.
                retryCancelDialog.AddButtonItem(new DialogButtonItem() { Caption = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.lblRetry, Result = DialogButtonResult.Ok });
                retryCancelDialog.AddButtonItem(new DialogButtonItem() { Caption = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.lblCancel, Result = DialogButtonResult.Cancel });
                // The title comes from resources here, not from the title argument.
                retryCancelDialog.Title = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.QuestionMessageTitle;
                retryCancelDialog.Icon = DialogIcon.Question;
                retryCancelDialog.Instruction = message;
                var response = MessageDialogBox.ShowDialog(retryCancelDialog);
                // Cancel, or closing the dialog any other way, gives Cancel.
                if (response != DialogButtonResult.Ok)
                    return QuestionResponses.Cancel;
                return QuestionResponses.Retry;
            }

            // define buttons
            var buttons = DialogButtons.RetryAndCancel;
            // This switch matches exact flag combinations. For example, Yes|Cancel selects
            // OkAndCancel, while a combination not listed, such as No alone, keeps the
            // RetryAndCancel default.
            switch (possibleResponses)
            {
                case QuestionResponses.Yes:
                    buttons = DialogButtons.Ok;
                    break;
                case QuestionResponses.Yes | QuestionResponses.Cancel:
                    buttons = DialogButtons.OkAndCancel;
                    break;
                case QuestionResponses.Yes | QuestionResponses.No:
                    buttons = DialogButtons.YesAndNo;
                    break;
                case QuestionResponses.Yes | QuestionResponses.No | QuestionResponses.Cancel:
                    buttons = DialogButtons.YesNoAndCancel;
                    break;
            }

            // The result starts as Cancel and changes only when the pressed button belongs to the
            // set chosen above. A Cancel press or a dismissed dialog leaves it Cancel, and so does
            // any press under the RetryAndCancel default, since no case below accepts that set.
            var result = QuestionResponses.Cancel;

            // display dialog
            switch (MessageDialogBox.ShowDialog(title, message, string.Empty, DialogIcon.Question, buttons))
            {
                case DialogButtonResult.Ok:
                    // In the Ok-style sets, Ok stands for Yes. For example, a Yes|Cancel request
                    // answered with Ok returns Yes.
                    if (buttons == DialogButtons.Ok || buttons == DialogButtons.OkAndCancel)
                        result = QuestionResponses.Yes;
                    break;
                case DialogButtonResult.Yes:
                    // Yes is accepted only when the dialog actually showed Yes/No buttons.
                    if (buttons == DialogButtons.YesAndNo || buttons == DialogButtons.YesNoAndCancel)
                        result = QuestionResponses.Yes;
                    break;
                case DialogButtonResult.No:
                    // No maps back to QuestionResponses.No under the same condition.
                    if (buttons == DialogButtons.YesAndNo || buttons == DialogButtons.YesNoAndCancel)
                        result = QuestionResponses.No;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Shows the report messages.
        /// </summary>
        /// <param name="messages"></param>
        /// <param name="reportName"></param>
        /// <param name="allowSave">allow to save report in file</param>
        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            // The report window is owned by the main window. Saving to a file is allowed only when
            // the caller passes true.
            ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
        }

        #endregion IUserNotification members

        /// <summary>
        /// Returns true without asking when the current project is the default one and has no deep
        /// changes. Otherwise it asks first, because of the short-circuit in the condition below.
        /// For example, a modified default project triggers the dialog, and only Ok lets the upload
        /// go ahead.
        /// </summary>
        public bool AskForUpload()
        {
            //View can't be directly uploaded, must ask for confirmation
            if ((!_presenter.CurrentProject.IsDefaultProject || _presenter.CurrentProject.IsDeepDirty())
                && MessageDialogBox.ShowDialog(
                    JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.dlgRemarkTitle,
                    JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.UploadQuestionMsg,
                    DialogIcon.Question,
                    DialogButtons.OkAndCancel)
                != DialogButtonResult.Ok)
            {
                // Any answer other than Ok, including closing the dialog, stops the upload.
                return false;
            }
            return true;
        }
    }
}
