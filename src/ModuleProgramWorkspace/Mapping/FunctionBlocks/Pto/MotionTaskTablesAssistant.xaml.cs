/*
 * Code-behind for the motion task tables assistant, shown inside an owner window that it closes.
 * When the data context becomes the assistant view model, the view model receives the owner and
 * the steps chart. Apply and Cancel both first settle any pending grid edit; Apply then closes
 * only if the save succeeds or there is no view model.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Pto;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Pto
{
    /// <summary>
    /// MotionTaskTablesAssistantView
    /// </summary>
    public partial class MotionTaskTablesAssistant
    {
        /// <summary>
        /// Window that hosts this assistant; it is given to the view model and closed by both
        /// buttons.
        /// </summary>
        private readonly Window _owner;

        public MotionTaskTablesAssistant(Window owner)
        {
            InitializeComponent();
            _owner = owner;
            var gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(dataGrid, new List<int>() { 12 });

            // Subscribed after InitializeComponent, so only data context changes from here on
            // initialize the assistant.
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var motionTaskTablesAssistantViewModel = this.DataContext as MotionTaskTablesAssistantViewModel;
            if (motionTaskTablesAssistantViewModel != null)
            {
                // Repeats on every data context change to an assistant view model, not only the
                // first.
                motionTaskTablesAssistantViewModel.InitializeAssistant(_owner, StepsChart);
            }
        }

        private void OnApplyButtonClick(object sender, RoutedEventArgs e)
        {
            EndEdit();
            // The steps are written to the table when valid, else the assistant stays open on them.
            var motionTaskTablesAssistantViewModel = this.DataContext as MotionTaskTablesAssistantViewModel;
            // With no assistant view model, the window closes without saving.
            if (motionTaskTablesAssistantViewModel == null || motionTaskTablesAssistantViewModel.SaveCurrentViewModel())
            {
                _owner.Close();
            }
        }

        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            EndEdit();
            // Closing asks whether to save the steps not saved yet.
            _owner.Close();
        }

        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var contextMenuSource = (FrameworkElement)sender;
            if (contextMenuSource != null && contextMenuSource.ContextMenu != null)
            {
                // The context menu does not inherit the grid's data context, so the grid's data
                // context is set on it here.
                contextMenuSource.ContextMenu.DataContext = dataGrid.DataContext;
            }
        }

        private void OnComboboxOpened(object sender, System.EventArgs e)
        {
            var motionTaskTableConfigurationViewModel = this.DataContext as MotionTaskTablesAssistantViewModel;
            if (motionTaskTableConfigurationViewModel != null)
            {
                // Refreshes which steps are available each time the combo box opens.
                motionTaskTableConfigurationViewModel.UpdateSelectedStepAvailability();
            }
        }

        /// <summary>
        /// Same commit-or-cancel as the base class, but applied to this view's own grid, since this
        /// class does not derive from that base.
        /// </summary>
        private void EndEdit()
        {
            if (dataGrid == null)
            {
                return;
            }

            try
            {
                dataGrid.EndEdit();
            }
            catch
            {
                dataGrid.CancelEdit();
            }
        }
    }
}
