/*
 * Hosts the start page's connection panel and serves as the commissioning view that the shared
 * ConnectionPresenter singleton talks back to. The constructor makes that singleton the
 * DataContext and builds memory-management and start-page commissioning presenters around the same
 * instance, so all three work on one shared connection state. Property-change handlers react to a
 * new PLC level by reloading memory limits from the catalog, and to a running operation by
 * switching the wait cursor. The interface members open fixed-size modal popups owned by the main
 * window, show message and question dialogs, and turn dialog button results back into
 * QuestionResponses. Both Loaded and GotFocus hand this view to the presenter through
 * OnViewLoaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection.DownloadSettings;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.MemoryManagement;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.StartPageCommissioning;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.StartPageCommissioning
{
    /// <summary>
    /// Interaction logic for StartPageConnectionView.xaml
    /// </summary>
    public partial class StartPageConnectionView : IModuleCommissioningView
    {
        /// <summary>
        /// The modem configuration window
        /// </summary>
        private PopupWindows _modemConfigurationWindow;

        /// <summary>
        /// The download settings window
        /// </summary>
        private PopupWindows _downloadSettingsWindow;

        /// <summary>
        /// Memory mapping management presenter
        /// </summary>
        public MemoryManagementPresenter MemoryManagementPresenter { get; private set; }

        /// <summary>
        /// start page commissioning presenter
        /// </summary>
        public StartPageCommissioningPresenter StartPageCommissioningPresenter { get; private set; }

        /// <summary>
        /// Connection presenter private instance
        /// </summary>
        readonly ConnectionPresenter _presenter;
        /// <summary>
        /// Gets or sets the parent view.
        /// </summary>
        /// <value>The parent view.</value>
        private readonly IMainView _parentView;

        /// <summary>
        /// Initializes a new instance of the StartPageConnectionView class.
        /// </summary>
        public StartPageConnectionView(IMainView parentView, MainController mainController)

        {
            InitializeComponent();
            // Only the handler is attached here; ConnectionViewLoaded runs later, once WPF has
            // loaded the element, and by then _presenter is set.
            Loaded += ConnectionViewLoaded;
            _parentView = parentView;
            GotFocus += ViewGotFocus;
            // Instance is a shared object, so the subscriptions below attach this view's handlers
            // to controllers that other views can also see and change.
            _presenter = ConnectionPresenter.Instance;
            _presenter.VersioningController.PropertyChanged +=VersioningControllerOnPropertyChanged;
            _presenter.ApplicationContext.PropertyChanged += ApplicationContextOnPropertyChanged;
            
            // Built on the same singleton as _presenter, so memory management reads and writes the
            // same connection state as the rest of this view.
            MemoryManagementPresenter = new MemoryManagementPresenter(ConnectionPresenter.Instance);

            StartPageCommissioningPresenter = new StartPageCommissioningPresenter(ConnectionPresenter.Instance);

            // Set on the shared instance, so the controller passed to the newest view replaces the
            // one any earlier user of Instance saw.
            ConnectionPresenter.Instance.MainController = mainController;
            // Assigned last, so bindings resolve only after the presenters and subscriptions above
            // exist.
            DataContext = _presenter;
        }

        private void VersioningControllerOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of LevelMaxPlcString triggers a reload; the name comes from a lambda,
            // so it stays in step with the property if that is renamed.
            if (e.PropertyName.Equals(PropertyHelper.GetPropertyName(() => _presenter.VersioningController.LevelMaxPlcString)))
            {
                // The device under polling can be null when nothing is being monitored; the check
                // below then skips the whole update.
                ConnectedDeviceViewModel connectedSlice = ConnectionPollingService.Instance.DeviceToMonitor;

                ICatalogCustomService myService = ServiceLocator.Current.GetInstance<ICatalogCustomService>();
                Common.CommonCore.ManagementLevel.IManagementLevelService managementLevelService = ServiceLocator.Current.GetInstance<Common.CommonCore.ManagementLevel.IManagementLevelService>();
                // Starting version is the one recorded for the PLC application; it may be replaced
                // before the catalog lookups.
                var catalogVersion = _presenter.VersioningController.CatalogVersionPlcApplication;

                // All three conditions must hold (a device, a reference, and a compatible
                // catalog); otherwise the current memory limits are left unchanged.
                if (connectedSlice != null && connectedSlice.Reference != null && managementLevelService.CheckCatalogCompatibility(catalogVersion))
                {
                    // During a download the PLC application's version is replaced by the highest
                    // catalog version, and only then mapped to a compatible one.
                    if (ConnectionPollingService.Instance.PlcState == PlcStates.Download)
                    {
                        catalogVersion = managementLevelService.GetCatalogVersionMax();
                    }
                    // The mapped version is the one used for both catalog lookups that follow.
                    catalogVersion = managementLevelService.GetCatalogCompatibleVersion(catalogVersion);

                    // The M detail field of the device's catalog entry gives the bit maximum and
                    // the Mw field gives the word maximum, each parsed from the loaded value.
                    MemoryManagementPresenter.MemoryManagementVm.MemoryBitMax = TryParseHelper.TryParseInt(myService.LoadValue((catalogVersion), connectedSlice.Reference, Catalog.EntitiesCatalog.DetailFields.M));
                    MemoryManagementPresenter.MemoryManagementVm.MemoryWordMax = TryParseHelper.TryParseInt(myService.LoadValue((catalogVersion), connectedSlice.Reference, Catalog.EntitiesCatalog.DetailFields.Mw));
                    // Called after both maxima are written, so the ranges are rebuilt against the
                    // new limits rather than a half-updated pair.
                    MemoryManagementPresenter.MemoryManagementVm.ResetRanges();
                }
            }
        }

        /// <summary>
        /// Views the got focus.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="routedEventArgs">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void ViewGotFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            if (_presenter != null)
            {
                // Every time focus arrives, this view is handed to the shared presenter again,
                // just as on Loaded.
                _presenter.OnViewLoaded(this);
            }
        }

        /// <summary>
        /// Applications the context on property changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void ApplicationContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other ApplicationContext changes are ignored; only OperationInProgress drives the
            // wait cursor.
            if (e.PropertyName == PropertyHelper.GetPropertyName(() => _presenter.ApplicationContext.OperationInProgress))
            {
                SetWaiting(_presenter.ApplicationContext.OperationInProgress);
            }
        }

        /// <summary>
        /// Handles the Loaded event of the ConnectionView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ConnectionViewLoaded(object sender, RoutedEventArgs e)
        {
            if (_presenter != null)
            {
                // Hands this view to the presenter before the device selection below.
                _presenter.OnViewLoaded(this);
                // The start page lists the controllers found, as the commissioning tab does.
                if (!_presenter.ApplicationContext.IsSimuLaunched)
                {
                    // Skipped when the simulator is running, so no default device is chosen in
                    // that case.
                    _presenter.ConnectionDevicesController.SetDefaultSelectedDevice();
                }
            }
            // Runs whether or not a presenter exists; SetFocus has an empty body in this class.
            SetFocus();
        }

        #region IModuleCommissioningView members

        /// <summary>
        /// Gets the path file where to save.
        /// </summary>
        /// <returns></returns>
        public string GetPathFileToSave()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the path file to open.
        /// </summary>
        /// <returns></returns>
        public string GetPathFileToOpen()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets the focus to the view.
        /// </summary>
        public void SetFocus()
        {
        }

        /// <summary>
        /// Hides the start page.
        /// </summary>
        public void HideStartPage()
        {
            // With no parent view, the call does nothing.
            if (_parentView != null)
                _parentView.HideStartPage();
        }

        /// <summary>
        /// Displays the commissioning.
        /// </summary>
        public void DisplayCommissioning()
        {
            // A new window is created on each call and is not kept in a field, so there is no
            // matching close method for it.
            PopupWindows popupWindow = new PopupWindows();
            // Owning by the main window lets CenterOwner below center the popup over it and keeps
            // it above that window.
            popupWindow.Owner = Application.Current.MainWindow;

            popupWindow.WindowStyle = WindowStyle.None;

            // Fixed 740 by 580 size with resizing disabled, so the content must fit this frame.
            popupWindow.Height = 580;
            popupWindow.Width = 740;
            popupWindow.ResizeMode = ResizeMode.NoResize;
            popupWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            popupWindow.Title = LocalizationResources.headerCommissioning;
            var startPageCommissioningView = new StartPageCommissioningView();
            startPageCommissioningView.DataContext = StartPageCommissioningPresenter;
            // The view model is cleared before the new view is attached, so each opening starts
            // from an empty state instead of the last session's data.
            StartPageCommissioningPresenter.StartPageCommissioningVM.Clear();
            // The presenter now reports to this new popup view.
            StartPageCommissioningPresenter.AttachedView = startPageCommissioningView;
            popupWindow.PopupContent = startPageCommissioningView;
            // Binds F1 on this popup to the help system.
            var helpSubscriptionHelper = new HelpSubscriptionHelper(popupWindow);
            helpSubscriptionHelper.SubscribeF1ToHelp();
            // ShowDialog blocks until the popup closes; Focus afterwards returns keyboard focus to
            // this view.
            popupWindow.ShowDialog();
            Focus();
        }

        /// <summary>
        /// Displays the ip address configuration window.
        /// </summary>
        public void DisplayIpAddressConfiguration(ConnectionController currentConnection)
        {
            PopupWindows popupWindow = new PopupWindows();
            popupWindow.Owner = Application.Current.MainWindow;

            popupWindow.WindowStyle = WindowStyle.None;

            popupWindow.Height = 480;
            popupWindow.Width = 640;
            popupWindow.ResizeMode = ResizeMode.NoResize;
            popupWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            popupWindow.Title = LocalizationResources.headerCommunicationParameter;
            // The view receives its hosting window through the constructor.
            IpAddressConfiguration ipAddressConfigurationView = new IpAddressConfiguration(popupWindow);
            // Bound straight to the passed controller rather than to a presenter.
            ipAddressConfigurationView.DataContext = currentConnection;
            popupWindow.PopupContent = ipAddressConfigurationView;
            var helpSubscriptionHelper = new HelpSubscriptionHelper(popupWindow);
            helpSubscriptionHelper.SubscribeF1ToHelp();
            popupWindow.ShowDialog();
            Focus();
        }

        /// <summary>
        /// Displays the serial line configuration window.
        /// </summary>
        public void DisplaySerialLineConfiguration(ModemDeviceViewModel modemDeviceViewModel)
        {
            // Kept in a field so CloseSerialLineConfigurationWindow can close it; each call
            // overwrites the field with the newest window.
            _modemConfigurationWindow = new PopupWindows();
            _modemConfigurationWindow.Owner = Application.Current.MainWindow;

            _modemConfigurationWindow.WindowStyle = WindowStyle.None;

            _modemConfigurationWindow.Height = 660;
            _modemConfigurationWindow.Width = 600;
            _modemConfigurationWindow.ResizeMode = ResizeMode.NoResize;
            _modemConfigurationWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            _modemConfigurationWindow.Title = LocalizationResources.headerModemConfiguration;
            var serialLineConfigurationView = new SerialLineConfigurationView();
            // With no modem view model, the presenter is built with its parameterless constructor.
            serialLineConfigurationView.DataContext = modemDeviceViewModel != null
                                                          ? new SerialLineConfigurationPresenter(modemDeviceViewModel)
                                                          : new SerialLineConfigurationPresenter();

            _modemConfigurationWindow.PopupContent = serialLineConfigurationView;
            var helpSubscriptionHelper = new HelpSubscriptionHelper(_modemConfigurationWindow);
            helpSubscriptionHelper.SubscribeF1ToHelp();
            _modemConfigurationWindow.ShowDialog();
            Focus();
        }

        /// <summary>
        /// Closes the serial line configuration window.
        /// </summary>
        public void CloseSerialLineConfigurationWindow()
        {
            // Does nothing if the window was never opened in this instance.
            if (_modemConfigurationWindow != null)
                _modemConfigurationWindow.Close();
        }

        /// <summary>
        /// Shows the download settings window.
        /// </summary>
        /// <param name="plcApplicationManagementLevel"></param>
        public void ShowDownloadSettingsWindow(ManagementLevel plcApplicationManagementLevel)
        {
            // Stored in a field for CloseDownloadSettingsWindow, and overwritten on each call.
            _downloadSettingsWindow = new PopupWindows();
            _downloadSettingsWindow.Owner = Application.Current.MainWindow;

            _downloadSettingsWindow.WindowStyle = WindowStyle.None;

            _downloadSettingsWindow.Height = 400;
            _downloadSettingsWindow.Width = 600;
            _downloadSettingsWindow.ResizeMode = ResizeMode.NoResize;
            _downloadSettingsWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            _downloadSettingsWindow.Title = LocalizationResources.buttonDownloadSettingsContent;
            // The content gets this view and a presenter built from the PLC application's
            // management level.
            _downloadSettingsWindow.PopupContent = new DownloadSettingsView(this, new DownloadSettingsPresenter(plcApplicationManagementLevel));
            var helpSubscriptionHelper = new HelpSubscriptionHelper(_downloadSettingsWindow);
            helpSubscriptionHelper.SubscribeF1ToHelp();
            _downloadSettingsWindow.ShowDialog();
            Focus();
        }

        /// <summary>
        /// Closes the download settings window.
        /// </summary>
        public void CloseDownloadSettingsWindow()
        {
            // Does nothing if no download settings window was opened yet.
            if (_downloadSettingsWindow != null)
                _downloadSettingsWindow.Close();
        }

        /// <summary>
        /// Sets the waiting cursor.
        /// </summary>
        /// <param name="isWaiting">if set to <c>true</c> [is waiting].</param>
        public void SetWaiting(bool isWaiting)
        {
            // Wait sets the override for the whole application; null removes the override so
            // normal cursors return.
            SECursor.OverrideCursor = isWaiting ? Cursors.Wait : null;
        }

        /// <summary>
        /// Displays the specified message and title.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="title">The title.</param>
        /// <param name="level">The level.</param>
        public void Display(string message, string title, InformationLevel level)
        {
            DialogIcon icon;
            // Levels not listed here show the dialog without an icon.
            switch (level)
            {
                case InformationLevel.Error:
                    icon = DialogIcon.Error;
                    break;
                case InformationLevel.Information:
                    icon = DialogIcon.Information;
                    break;
                case InformationLevel.Warning:
                    icon = DialogIcon.Warning;
                    break;
                default:
                    icon = DialogIcon.Nothing;
                    break;
            }

            // Passes an empty string as the third dialog argument.
            MessageDialogBox.ShowDialog(title, message, String.Empty, icon, DialogButtons.Ok);
            Focus();
        }

        /// <summary>
        /// Asks the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="title">The title.</param>
        /// <param name="level">The level.</param>
        /// <param name="possibleResponses">The possible responses.</param>
        /// <returns></returns>
        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            // When Retry and Cancel are both present, this custom dialog is used whatever other
            // flags are set; the caller's title and level are not used here, and a fixed question
            // title is shown instead.
            if ((possibleResponses & QuestionResponses.Retry) != 0 && (possibleResponses & QuestionResponses.Cancel) != 0)
            {
                DialogInformation di = new DialogInformation();
                di.AddButtonItem(new DialogButtonItem { Caption = LocalizationResources.lblRetry, Result = DialogButtonResult.Ok });
                di.AddButtonItem(new DialogButtonItem { Caption = LocalizationResources.lblCancel, Result = DialogButtonResult.Cancel });
                di.Title = LocalizationResources.QuestionMessageTitle;
                di.Icon = DialogIcon.Question;
                di.Instruction = message;
                var returnButton = MessageDialogBox.ShowDialog(di);
                // The Retry button is registered with the Ok result, so Ok means Retry; any other
                // result, including closing the dialog, becomes Cancel.
                if (returnButton == DialogButtonResult.Ok)
                {
                    return QuestionResponses.Retry;
                }
                return QuestionResponses.Cancel;
            }

            // Combinations not listed below, such as Yes | Cancel, fall back to Yes/No/Cancel
            // buttons.
            DialogButtons buttons = DialogButtons.YesNoCancel;
            switch (possibleResponses)
            {
                case QuestionResponses.Ok:
                    buttons = DialogButtons.Ok;
                    break;
                case QuestionResponses.Ok | QuestionResponses.Cancel:
                    buttons = DialogButtons.OkCancel;
                    break;
                case QuestionResponses.Yes | QuestionResponses.No:
                    buttons = DialogButtons.YesNo;
                    break;
                case QuestionResponses.Yes | QuestionResponses.No | QuestionResponses.Cancel:
                    buttons = DialogButtons.YesNoCancel;
                    break;
            }

            // Any result not matched below, such as the Cancel button or closing the dialog, is
            // reported as Cancel.
            QuestionResponses result = QuestionResponses.Cancel;

            switch (MessageDialogBox.ShowDialog(title, message, String.Empty, DialogIcon.Question, buttons))
            {
                case DialogButtonResult.Ok:
                    // Each result is accepted only if the shown buttons include it; for example,
                    // an Ok result while Yes/No buttons are shown stays Cancel.
                    if (buttons == DialogButtons.Ok || buttons == DialogButtons.OkCancel)
                    {
                        result = QuestionResponses.Ok;
                    }
                    break;
                case DialogButtonResult.Yes:
                    if (buttons == DialogButtons.YesNo || buttons == DialogButtons.YesNoCancel)
                    {
                        result = QuestionResponses.Yes;
                    }
                    break;
                case DialogButtonResult.No:
                    if (buttons == DialogButtons.YesNo || buttons == DialogButtons.YesNoCancel)
                    {
                        result = QuestionResponses.No;
                    }
                    break;
            }

            return result;
        }

        /// <summary>
        /// Shows the report messages.
        /// </summary>
        /// <param name="messages">The messages.</param>
        /// <param name="reportName">Name of the report.</param>
        /// <param name="allowSave">if set to <c>true</c> the report can be saved.</param>
        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            // Delegated to the shared helper, with the main window as owner and saving allowed
            // only when allowSave is true.
            ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
        }

        public bool AskForUpload()
        {
            // For the default project this returns true without asking; otherwise it is true only
            // when the user clicks Ok, because the dialog runs only if the first test fails.
            return _presenter.CurrentProject.IsDefaultProject || MessageDialogBox.ShowDialog(LocalizationResources.dlgRemarkTitle,
                               LocalizationResources.UploadQuestionMsg, DialogIcon.Question,
                               DialogButtons.OkCancel) == DialogButtonResult.Ok;
        }

        #endregion
    }
}
