/*
 * Code-behind for the serial line configuration user control. Its constructor only builds the
 * layout declared in XAML, and the control presents itself to callers as an ICommonView.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection
{
    /// <summary>
    /// Interaction logic for SerialLineConfigurationView.xaml
    /// </summary>
    public partial class SerialLineConfigurationView : UserControl, ICommonView
    {
        public SerialLineConfigurationView()
        {
            // InitializeComponent creates the controls declared in the XAML, and named elements
            // stay null until it runs, so it must remain the first step of the constructor.
            InitializeComponent();
        }

        #region ICommonView

        public void Display(string message, string title, InformationLevel level)
        {
            throw new NotImplementedException();
        }

        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            throw new NotImplementedException();
        }

        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
