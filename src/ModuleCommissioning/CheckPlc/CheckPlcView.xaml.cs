/*
 * Code-behind for the PLC check view, which acts as the presenter's view interface. The view
 * attaches itself to the presenter only after it has loaded, finding the presenter through its
 * data context. Messages go to a modal dialog and reports go to a helper over the main window.
 * Questions are not supported.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.CheckPlc;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.CheckPlc
{
    /// <summary>
    /// Interaction logic for CheckPlcView.xaml
    /// </summary>
    public partial class CheckPlcView : ICheckPlcView
    {

        public CheckPlcView()
        {
            InitializeComponent();

            // The data context is not set in this constructor, so the presenter is looked up once
            // the view has loaded.
            Loaded += CheckPlcViewLoaded;
        }

        private void CheckPlcViewLoaded(object sender, RoutedEventArgs e)
        {
            // If the data context is not a CheckPlcPresenter, the view stays unattached.
            var presenter = DataContext as CheckPlcPresenter;
            if (presenter != null)
            {
                presenter.AttachedView = this;
            }
        }

        public void Display(string message, string title, InformationLevel level)
        {
            // Title and message are swapped into the dialog's argument order. The level is
            // ignored, so every notice shows the information icon and only a Close button.
            MessageDialogBox.ShowDialog(title, message, string.Empty, DialogIcon.Information, DialogButtons.Close);
        }

        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            // Any question put to this view throws NotSupportedException.
            throw new NotSupportedException();
        }

        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
        }
    }
}
