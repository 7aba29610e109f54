/*
 * Code-behind for the commissioning tree view. It takes its presenter from the XAML resource
 * stored under PresenterKey, attaches itself as the presenter's view and makes the presenter its
 * data context. It then forwards each tree selection change to the presenter. Plain messages and
 * questions are not supported, and report messages are shown over the main window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioningTree.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioningTree
{
    /// <summary>
    /// Interaction logic for ModuleCommissioningTreeView.xaml
    /// </summary>
    public partial class ModuleCommissioningTreeView : ICommonView
    {
        public ModuleCommissioningTreePresenter Presenter { get; private set; }

        public ModuleCommissioningTreeView()
        {
            InitializeComponent();

            // If the resource is missing or is another type, Presenter stays null and selection
            // changes are ignored.
            Presenter = Resources["PresenterKey"] as ModuleCommissioningTreePresenter;
            if (Presenter != null)
            {
                Presenter.AttachedView = this;
                DataContext = Presenter;
            }
        }

        private void TreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A new value that is not a commissioning item, including null, is ignored.
            var itemViewModel = e.NewValue as CommissioningTreeItemViewModel;

            if (itemViewModel != null && Presenter != null)
            {
                // The presenter's setter skips an unchanged item, so selecting the current item
                // again publishes nothing.
                Presenter.SelectedItem = itemViewModel;
            }
        }

        public void Display(string message, string title, InformationLevel level)
        {
            // Display and Ask both throw NotSupportedException, so the presenter must not route
            // plain messages or questions through this view.
            throw new NotSupportedException();
        }

        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            throw new NotSupportedException();
        }

        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
        }
    }
}
