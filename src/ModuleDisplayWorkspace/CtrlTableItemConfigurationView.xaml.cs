/*
 * Code-behind for the control-table item editor, which checks the variable name as it is typed and
 * keeps the presenter in step with the grid. The presenter is taken from the grid's DataContext
 * when the view loads. After that, the presenter's add-new-item event clears the entry boxes, and
 * the presenter's selection list is rebuilt on every grid selection change. Until Loaded finds a
 * presenter, the selection handler does nothing.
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
    /// Control/Table Item Configuration View
    /// </summary>
    public partial class CtrlTableItemConfigurationView : UserControl
    {
        /// <summary>
        /// Set only in Loaded, and null when the grid's DataContext is not a
        /// DisplayEditorPresenter.
        /// </summary>
        private DisplayEditorPresenter _presenter;
        /// <summary>
        /// Passed by reference to DisplayTextSizeHelper, so the helper can read and change it
        /// across calls.
        /// </summary>
        private bool _isHandlingText;
        /// <summary>
        /// Initializes a new instance of the <see cref="CtrlTableItemConfigurationView"/> class.
        /// </summary>
        public CtrlTableItemConfigurationView()
        {
            this.InitializeComponent();
            var resize = new GridColumnResizeHelper();
            // Columns 0, 1 and 2 of the grid are handed to the resize helper.
            resize.AjustColumnsSize(dataGrid, new List<int> {0, 1, 2});
            this.Unloaded += (s, a) =>
            {
                if (_presenter != null)
                {
                    _presenter.AddNewItemTemplateCommandExecuted -= this.AddNewItemTemplateCommand_CommandExecuted;
                }
            };
        }

        private void CtrlTableItemConfigurationView_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Without a presenter, the view neither subscribes to the add event nor preselects a
            // row.
            if(!TryGetPresenter(out _presenter))
            {
                return;
            }
            _presenter.AddNewItemTemplateCommandExecuted -= this.AddNewItemTemplateCommand_CommandExecuted;
            _presenter.AddNewItemTemplateCommandExecuted += this.AddNewItemTemplateCommand_CommandExecuted;
            // Selects the first row only when nothing is selected and the presenter has at least
            // one item, so an existing selection is kept.
            if(dataGrid.SelectedIndex< 0 && _presenter.ItemsProperty!=null && _presenter.ItemsProperty.Count>0)
            {
                dataGrid.SelectedIndex = 0;
            }
        }

        private void AddNewItemTemplateCommand_CommandExecuted(object sender, System.EventArgs e)
        {
            // Empties the three entry boxes so the next item starts blank.
            this.TextboxVariable.Text = string.Empty;
            this.TextFieldTextOn.Text = string.Empty;
            this.TextFieldTextOff.Text = string.Empty;
            this.TextboxVariable.Tag = 0;
            if(dataGrid.SelectedIndex < 0)
            {
                dataGrid.SelectedIndex = 0;
            }
            // Commits any cell edit still pending in the grid.
            dataGrid.EndEdit();
        }

        private bool TryGetPresenter(out DisplayEditorPresenter presenter)
        {
            presenter = dataGrid.DataContext as DisplayEditorPresenter;
            return (presenter != null);
        }

        private void TextboxVariable_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // An empty name sets Tag to true. A non-empty name gets true only if it passes the
            // Basic type check and also names an existing PLC object, and false otherwise.
            if (string.IsNullOrEmpty(TextboxVariable.Text))
            {
                TextboxVariable.Tag = true;
            }
            else
            {
                var isValidVariableType =
                    JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Mapping
                        .DisplayValidationHelper.IsValidVariableType(TextboxVariable.Text,
                            JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DisplayVariableTypeAllowedEnum
                                .Basic);
                if (!isValidVariableType)
                {
                    TextboxVariable.Tag = false;
                }
                else
                {
                    // The name is looked up in upper case, so typing "abc" looks up "ABC".
                    var isExistVariableName =
                        JaldeMex.Automation.SoMachineBasic.Entities.SoMachineBasicContext.Instance.PlcObjects
                            .GetPlcObject(TextboxVariable.Text.ToUpperInvariant(), false) != null;
                    if (!isExistVariableName)
                    {
                        TextboxVariable.Tag = false;
                    }
                    else
                    {
                        TextboxVariable.Tag = true;
                    }
                }
            }
        }

        private void OnDataGridSelectionChanged(object sender, Xceed.Wpf.DataGrid.DataGridSelectionChangedEventArgs e)
        {
            if (_presenter != null)
            {
                // A new list replaces the old one, so the presenter always holds exactly the rows
                // now selected, in the grid's order.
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
            // Calls the shared size check with a limit of 228 for this view.
            DisplayTextSizeHelper.TextChanged_CheckSize(sender, e, 228, ref _isHandlingText);
        }

        private void OnWriteAccessChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // Commits the pending edit as soon as the write-access setting changes.
            dataGrid.EndEdit();
        }

        private void DataGrid_OnLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
             // Saves the selected page to the model whenever the grid loses focus.
             if (_presenter != null)
             {
                 _presenter.SelectedPageSaveToModel();
             }
        }
    }
}
