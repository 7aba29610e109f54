/*
 * Configures a list of PID blocks through a ProgramWorkspacePresenter used as DataContext. The
 * constructor sizes the columns, limits how editing starts, and arranges for any pending edit to
 * be ended when the control unloads. The assistant button opens a modal popup hosting a
 * PidAssistant for the presenter's selected PID. The context menu handler hands the grid's
 * presenter to the menu and copies an address or symbol cell's content into the presenter's search
 * text.
 */
#region

using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.AttachedProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using System.Windows.Interactivity;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;
using Xceed.Wpf.DataGrid;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks
{
    /// <summary>
    /// The form to configure a list of PID blocks.
    /// </summary>
    public partial class PidDataGrid : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PidDataGrid"/> class.
        /// </summary>
        public PidDataGrid()
        {
            InitializeComponent();
            // The apply handler is reused on unload, so an edit in progress is committed, or
            // cancelled if the commit throws, instead of being left open when the control leaves
            // the tree.
            Unloaded += ApplyCancelButtons_ApplyButtonClick;
            var adjuster = new GridColumnResizeHelper();
            var customColumns = new System.Collections.Generic.List<int> { 5 };
            // Runs once at construction, after InitializeComponent has created dataGrid, with the
            // single custom column entry 5.
            adjuster.AjustColumnsSize(dataGrid, customColumns);
            // Editing starts only through the begin-edit command or a click on the cell that is
            // already current, so a first click just moves the current cell.
            dataGrid.EditTriggers = EditTriggers.BeginEditCommand | EditTriggers.ClickOnCurrentCell;
        }

        #endregion

        #region Privates Members

        #region Assistant

        /// <summary>
        /// Open the Pid assistant window
        /// </summary>
        /// <param name="sender">item</param>
        /// <param name="e">event argument</param>
        private void OnAssistantButtonClick(object sender, RoutedEventArgs e)
        {
            // The direct cast throws if the DataContext is some other non-null type, while a null
            // DataContext passes through to the check below.
            var monitoringController = (ProgramWorkspacePresenter) this.mainGrid.DataContext;
            // With no selected PID there is nothing to configure, so the click does nothing.
            if (monitoringController != null && monitoringController.SelectedPidVm != null)
            {
                var popup = new Controls.PopupWindows
                {
                    Owner = Application.Current.MainWindow,
                    WindowStyle = WindowStyle.None,
                    Height = 700d,
                    Width = 900d,
                    ResizeMode = ResizeMode.NoResize,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Title = string.Format(DisplayModules.Resources.LocalizationResources.lblPidAssistant, monitoringController.SelectedPidVm.BaseObject.Index)
                };

                // F1 help is wired to the popup itself, because the modal window takes input away
                // from the main window.
                new HelpSubscriptionHelper(popup).SubscribeF1ToHelp();

                // The assistant shares the same presenter, so it works on the same selected PID,
                // and receives the popup as its host.
                popup.PopupContent = new PidAssistant(popup) { DataContext = this.mainGrid.DataContext };
                // Blocks until the popup is closed.
                popup.ShowDialog();
            }
        }
        #endregion

        #region Contextual menu

        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // The direct cast throws if the sender is not a FrameworkElement.
            FrameworkElement senderElement = (FrameworkElement)sender;
            if (senderElement != null && senderElement.ContextMenu != null)
            {
                // A ContextMenu is not part of the element's visual tree and does not inherit its
                // DataContext, so the DataContext is set explicitly here.
                senderElement.ContextMenu.DataContext = this.dataGrid.DataContext;

                ProgramWorkspacePresenter controller = (ProgramWorkspacePresenter)this.dataGrid.DataContext;
                if (controller != null)
                {
                    DependencyObject dataCell = (DependencyObject)e.OriginalSource;

                    // Walks up from the clicked element until a DataCell is found or the root is
                    // passed, which leaves dataCell null.
                    while (dataCell != null)
                    {
                        if (dataCell is DataCell)
                        {
                            break;
                        }

                        dataCell = VisualTreeHelper.GetParent(dataCell);
                    }

                    // A right-click outside any cell, such as on a header, leaves SearchText
                    // unchanged.
                    if (dataCell != null)
                    {
                        var dataGridCell = dataCell as DataCell;

                        // Only the address and symbol columns feed the search. Example:
                        // right-clicking a Symbol cell puts that symbol into SearchText.
                        if (dataGridCell.FieldName.Equals("BaseObject.Address") || dataGridCell.FieldName.Equals("Symbol"))
                        {
                            // Convert.ToString turns null content into an empty string.
                            controller.SearchText = System.Convert.ToString(dataGridCell.Content);
                        }
                    }
                }
            }
        }
        #endregion

        #region Buttons

        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Commits the pending edit in the grid.
                dataGrid.EndEdit();
            }
            catch
            {
                // If the commit throws, the edit is reverted so the grid does not stay in edit
                // mode.
                dataGrid.CancelEdit();
            }
        }

        #endregion

        #endregion
    }
}
