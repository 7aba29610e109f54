/*
 * Hosts the property-page tree and connects it to the PropertiesTreePresenter declared as a
 * resource in the markup. The constructor takes that presenter, hands it this view and makes it
 * the data context, so the tree's ItemsList, Children, Name, IsSelected and IsExpanded bindings
 * resolve against it. When the tree's selection changes, the new item is pushed into the
 * presenter, which then announces the change to the editor. Report messages are shown over the
 * application's main window.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree.ViewModels;
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree
{
    /// <summary>
    /// Interaction logic for ModulePropertiesTreeView.xaml
    /// </summary>
    public partial class ModulePropertiesTreeView : UserControl, ICommonView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModulePropertiesTreeView" /> class.
        /// </summary>
        public ModulePropertiesTreeView()
        {
            InitializeComponent();
            // The cast yields null if the resource isn't a PropertiesTreePresenter; the view then
            // gets no data context and the tree stays empty.
            Presenter = Resources["PresenterKey"] as PropertiesTreePresenter;
            if (Presenter != null)
            {
                Presenter.AttachedView = this;
                DataContext = Presenter;
            }
        }

        /// <summary>
        /// Gets the Presenter.
        /// </summary>
        public PropertiesTreePresenter Presenter { get; private set; }

        /// <summary>
        /// Handles the SelectedItemChanged event of the TreeView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedPropertyChangedEventArgs{T}" /> instance containing the event data.</param>
        private void TreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // NewValue is null when the selection is cleared; such values are ignored, so the
            // presenter keeps its last selection.
            var item = e.NewValue as PropertiesTreeItemViewModel;
            if (item != null && Presenter != null)
            {
                Presenter.SelectedItem = item;
            }
        }

        #region ICommonView Membres

        /// <summary>
        /// Shows the Report Message in the ReportMessage.
        /// </summary>
        /// <param name="messages">The list of report <see cref="ReportMessage"/> to display.</param>
        /// <param name="allowSave">If true, the save button is shown on the window</param>
        /// <param name="reportName">The name of the report</param>
        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            ReportMessageHelper.ShowReportMessages(
                messages,
                Application.Current.MainWindow,
                reportName,
                allowSave);
        }

        #endregion
    }
}
