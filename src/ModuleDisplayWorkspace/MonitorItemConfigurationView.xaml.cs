/*
 * Code-behind for the monitoring-item editor. It follows the same flow as the control-table view
 * but has four resizable columns and one description box, and it accepts a wider set of variable
 * types. Loaded takes the presenter from the grid's DataContext and subscribes to its add-new-item
 * event, which clears the entry boxes. Selection changes copy the grid's selected rows into the
 * presenter, and losing focus saves the selected page.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using Xceed.Wpf.DataGrid;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    /// <summary>
    /// Interaction logic for MonitorItemConfigurationView.xaml
    /// </summary>
    public partial class MonitorItemConfigurationView : UserControl
    {
        /// <summary>
        /// Stays null when the grid's DataContext is not a DisplayEditorPresenter, and the
        /// selection handler then skips its work.
        /// </summary>
        private DisplayEditorPresenter _presenter;
        /// <summary>
        /// Shared with DisplayTextSizeHelper through a ref argument.
        /// </summary>
        private bool _isHandlingText;
        /// <summary>
        /// Initializes a new instance of the <see cref="MonitorItemConfigurationView"/> class.
        /// </summary>
        public MonitorItemConfigurationView()
        {
            this.InitializeComponent();
            var resize = new GridColumnResizeHelper();
            // Columns 0 to 3 are handed to the resize helper.
            resize.AjustColumnsSize(dataGrid, new List<int> { 0, 1, 2, 3 });
            this.Unloaded += (s, a) =>
            {
                if (_presenter != null)
                {
                    _presenter.AddNewItemTemplateCommandExecuted -= this.AddNewItemTemplateCommand_CommandExecuted;
                }
            };
        }

        private void MonitorItemConfigurationView_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // On failure, the event subscription and the first-row selection are both skipped.
            if (!TryGetPresenter(out _presenter))
            {
                return;
            }
            _presenter.AddNewItemTemplateCommandExecuted -= this.AddNewItemTemplateCommand_CommandExecuted;
            _presenter.AddNewItemTemplateCommandExecuted += this.AddNewItemTemplateCommand_CommandExecuted;
            // The first row is chosen only if no row is selected and the presenter's item list is
            // non-empty.
            if (dataGrid.SelectedIndex < 0 && _presenter.ItemsProperty != null && _presenter.ItemsProperty.Count > 0)
            {
                dataGrid.SelectedIndex = 0;
            }
        }

        private void AddNewItemTemplateCommand_CommandExecuted(object sender, System.EventArgs e)
        {
            // Clears the description and variable boxes after a new item template is added.
            this.tb_addDescription.Text = string.Empty;
            this.tb_addVariable.Text = string.Empty;
            this.tb_addVariable.Tag = 0;
            if (dataGrid.SelectedIndex < 0)
            {
                dataGrid.SelectedIndex = 0;
            }
            // Ends the grid's current edit so the pending cell value is committed.
            dataGrid.EndEdit();
        }

        private bool TryGetPresenter(out DisplayEditorPresenter presenter)
        {
            presenter = dataGrid.DataContext as DisplayEditorPresenter;
            return (presenter != null);
        }

        private void tb_addVariable_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // An empty box counts as valid (Tag true). Otherwise Tag is true only when the type
            // check passes and a PLC object with the upper-cased name exists.
            if (string.IsNullOrEmpty(tb_addVariable.Text))
            {
                tb_addVariable.Tag = true;
            }
            else
            {
                // The four allowed types are combined with a bitwise OR into one argument for the
                // type check.
                var isValidVariableType = JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Mapping.DisplayValidationHelper.IsValidVariableType(tb_addVariable.Text, JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DisplayVariableTypeAllowedEnum.Analoge | JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DisplayVariableTypeAllowedEnum.Digital | JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DisplayVariableTypeAllowedEnum.UDInt | JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DisplayVariableTypeAllowedEnum.TimeBCD);
                if (!isValidVariableType)
                {
                    tb_addVariable.Tag = false;
                }
                else
                {
                    // The lookup uses the upper-invariant form of the name, so "mw0" is looked up
                    // as "MW0".
                    var isExistVariableName = JaldeMex.Automation.SoMachineBasic.Entities.SoMachineBasicContext.Instance.PlcObjects.GetPlcObject(tb_addVariable.Text.ToUpperInvariant(), false) != null;
                    if (!isExistVariableName)
                    {
                        tb_addVariable.Tag = false;
                    }
                    else
                    {
                        tb_addVariable.Tag = true;
                    }
                }
            }
        }

        private void OnCheckBoxStateChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // Commits the grid edit on every check-box state change, so the new state reaches the
            // row at once.
            dataGrid.EndEdit();
        }

        private void OnDataGridSelectionChanged(object sender, Xceed.Wpf.DataGrid.DataGridSelectionChangedEventArgs e)
        {
            if (_presenter != null)
            {
                // Replaces the presenter's list with a new one holding every currently selected
                // row.
                _presenter.SelectedItems = new List<JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property.ScrollPanelObjectViewModel>();
                foreach (JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property.ScrollPanelObjectViewModel item in dataGrid.SelectedItems)
                {
                    _presenter.SelectedItems.Add(item);
                }
            }

        }

        private bool IsHandlingText
        {
            get { return _isHandlingText; }
            set { _isHandlingText = value; }
        }
        private void TextBoxBase_OnTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Uses a limit of 116 here, while the control-table view passes 228.
            DisplayTextSizeHelper.TextChanged_CheckSize(sender, e, 116, ref _isHandlingText);
        }

        private void DataGrid_OnLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // Writes the selected page back to the model when the grid loses focus.
            if (_presenter != null)
            {
                _presenter.SelectedPageSaveToModel();
            }
        }
    }
}
