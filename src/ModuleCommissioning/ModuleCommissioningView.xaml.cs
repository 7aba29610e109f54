using System;
using System.Collections.Generic;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning
{
    /// <summary>
    /// Logic of Center Panel of the Commissioning module UI
    /// </summary>
    public partial class ModuleCommissioningView : UserControl, IModuleCommissioningView
    {
        /// <summary>
        /// The presenter.
        /// </summary>
        private readonly ModuleCommissioningPresenter _presenter;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleCommissioningView"/> class.
        /// </summary>
        public ModuleCommissioningView()
        {
            InitializeComponent();

            // Store the presenter
            _presenter = Resources["PresenterKey"] as ModuleCommissioningPresenter;

            // Set up the Presenter beahavior and reactions
            if (_presenter == null)
            {
                return;
            }
            _presenter.AttachedView = this;

            //Provide view model access to presenter for binding. 
            DataContext = _presenter;
        }
        #endregion

        #region Public methods

        /// <summary>
        ///   Displays a text message box.
        /// </summary>
        /// <param name="message"> The message. </param>
        /// <param name="title"> The title. </param>
        /// <param name="level"> The level. </param>
        public void Display(string message, string title, InformationLevel level)
        {
            MessageDialogBox.ShowDialog(title, message, string.Empty, DialogIcon.Generic, DialogButtons.Ok);
        }

        /// <summary>
        ///   Asks the questions.
        /// </summary>
        /// <param name="message"> The message. </param>
        /// <param name="title"> The title. </param>
        /// <param name="level"> The level. </param>
        /// <param name="possibleResponses"> The possible responses. </param>
        /// <returns> Some <see cref="QuestionResponses"/>. </returns>
        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Shows the messages in the report.
        /// </summary>
        /// <param name="messages">The messages.</param>
        /// <param name="reportName">Name of the report.</param>
        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            ReportMessageHelper.ShowReportMessages(messages, System.Windows.Application.Current.MainWindow, reportName, allowSave);
        }

        /// <summary>
        /// Sets the focus.
        /// </summary>
        public void SetFocus()
        {
            Focus();
        }

        /// <summary>
        /// Hides the start page.
        /// </summary>
        public void HideStartPage()
        {
        }

        /// <summary>
        /// Displays the editor for an IP address configuration.
        /// </summary>
        /// <param name="currentDevice">the device to be configured</param>
        public void DisplayIpAddressConfiguration(ConnectionController currentDevice)
        {
            throw new NotSupportedException();
        }

        public void DisplaySerialLineConfiguration(ModemDeviceViewModel modemDeviceViewModel)
        {
            throw new NotSupportedException();
        }

        public void DisplayCommissioning()
        {
            throw new NotSupportedException();
        }

        public bool AskForUpload()
        {
            throw new NotSupportedException();
        }


        #endregion

        public void CloseSerialLineConfigurationWindow()
        {
            throw new NotSupportedException();
        }

        public void ShowDownloadSettingsWindow(ManagementLevel plcApplicationManagementLevel)
        {

        }

        public void CloseDownloadSettingsWindow()
        {
        }
    }
}
