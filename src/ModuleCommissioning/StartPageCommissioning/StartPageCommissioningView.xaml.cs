using System.Collections.Generic;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.StartPageCommissioning;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement.Twido.Macros;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.StartPageCommissioning
{
    /// <summary>
    /// Commissioning start page View.
    /// </summary>
    public partial class StartPageCommissioningView : UserControl, IStartPageCommissioningView
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StartPageCommissioningView"/> class.
        /// </summary>
        public StartPageCommissioningView()
        {
            //View initialization.
            InitializeComponent();
            //Initialize the attached presenter.
            DataContext = new StartPageCommissioningPresenter();
        }

        #endregion            

        /// <summary>
        /// Closes the commissioning window that holds the view.
        /// </summary>
        /// <param name="sender">The close button.</param>
        /// <param name="e">The event data.</param>
        private void CloseButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            var window = System.Windows.Window.GetWindow(this);
            if (window != null)
            {
                window.Close();
            }
        }
      
        #region IStartPageCommissioningView Members

        /// <summary>
        /// Displays a text message box.
        ///   </summary>
        /// <param name="message"> The message. </param>
        /// <param name="title"> The title. </param>
        /// <param name="level"> The level. </param>
        public void Display(string message, string title, InformationLevel level)
        {
            DialogIcon icon;

            switch (level)
            {
                case InformationLevel.Error:
                    icon = DialogIcon.Warning;
                    break;
                case InformationLevel.Information:
                    icon = DialogIcon.Information;
                    break;
                case InformationLevel.Warning:
                    icon = DialogIcon.Warning;
                    break;
                default:
                    icon = DialogIcon.Generic;
                    break;
            }
            MessageDialogBox.ShowDialog(title, message, string.Empty, icon, DialogButtons.Ok);
            Focus();
        }

        /// <summary>
        /// Asks the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="title">The title.</param>
        /// <param name="level">The level.</param>
        /// <param name="possibleResponses">The possible responses.</param>
        /// <returns>Some <see cref="QuestionResponses"/>.</returns>
        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            DialogButtonResult result = MessageDialogBox.ShowDialog(title, message, string.Empty, DialogIcon.Question, DialogButtons.YesNo);
            this.Focus();
            return result == DialogButtonResult.Yes ? QuestionResponses.Yes : QuestionResponses.No;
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
        /// Gets the path of the project file to open.
        /// </summary>
        /// <returns>The file path</returns>
        public string GetProjectFilePath()
        {
            var ofd = new System.Windows.Forms.OpenFileDialog
                          {
                              CheckFileExists = true,
                              CheckPathExists = true,
                              Multiselect = false,
                              Filter = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.FilterSMBProjects + Common.CommonResources.LocalizationResources.ProjectExtensionFilter
                          };

            System.Windows.Forms.DialogResult dlgResult = ofd.ShowDialog();
            Focus();

            if (dlgResult == System.Windows.Forms.DialogResult.OK)
                return ofd.FileName;

            return null;
        }

        /// <summary>
        /// When opening a project, warn that the project couldn't be loaded
        /// </summary>
        public void WarnThatProjectOpenFail()
        {
            Display(Common.CommonResources.LocalizationResources.dlgMsgAlreadyOpennedProject,
                            Common.CommonResources.LocalizationResources.warningMessageTitle,
                            InformationLevel.Warning);
        }
 
        /// <summary>
        /// Called when one or several macros to be converted are encountered.
        /// </summary>
        /// <param name="detectedTypes">The types of macros to convert.</param>
        /// <returns>The type of macros allowed to be converted</returns>
        public MacroConversionFlag AskMacroTypesAllowedToBeConverted(MacroConversionFlag detectedTypes)
        {
            return ConnectionPresenter.Instance.MainController.AttachedView.AskMacroTypesAllowedToBeConverted(detectedTypes);
        }
        #endregion
    }
}
