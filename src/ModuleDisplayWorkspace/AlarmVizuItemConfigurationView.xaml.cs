using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Xceed.Wpf.DataGrid;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template.AlarmVizuPage;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    /// <summary>
    /// Interaction logic for AlarmVizuItemConfigurationView.xaml
    /// User control containing the configuration view of the Item page in the display editor module :
    /// A simple data grid with a texte insertion
    /// </summary>
    public partial class AlarmVizuItemConfigurationView
    {

        private DisplayEditorPresenter _presenter;
        private bool _isHandlingText;

        public AlarmVizuItemConfigurationView()
        {
            InitializeComponent();

            var resizeHelper = new GridColumnResizeHelper();
            resizeHelper.AjustColumnsSize(dataGrid, new List<int> { 0, 1 });

            Unloaded += (s, e) =>
            {
                if (_presenter != null)
                {
                    _presenter.AddNewItemTemplateCommandExecuted -= AddNewItemTemplateCommand_CommandExecuted;
                }
            };
        }

        #region Events

        private void AlarmVizuItemConfigurationView_Loaded(object sender, RoutedEventArgs e)
        {
            if (!TryGetPresenter(out _presenter))
            {
                return;
            }

            _presenter.AddNewItemTemplateCommandExecuted -= AddNewItemTemplateCommand_CommandExecuted;
            _presenter.AddNewItemTemplateCommandExecuted += AddNewItemTemplateCommand_CommandExecuted;

            // Focus on the first Item
            if (dataGrid.SelectedIndex < 0 && _presenter.Alarms != null && _presenter.Alarms.Count > 0)
            {
                dataGrid.SelectedIndex = 0;
            }
        }

        private void AddNewItemTemplateCommand_CommandExecuted(object sender, System.EventArgs e)
        {
            // Reset the textbox
            tb_addVariable.Text = string.Empty;
            TbTextOn.Text = string.Empty;
            tb_addVariable.Tag = 0;

          
            if (dataGrid.SelectedIndex < 0)
            {
                dataGrid.SelectedIndex = 0;
            }
              
            dataGrid.EndEdit();
        }

        private bool TryGetPresenter(out DisplayEditorPresenter presenter)
        {
            presenter = dataGrid.DataContext as DisplayEditorPresenter;
            return presenter != null;
        }

        private void tb_addVariable_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Validate the string is a valid variable to add and the variable exists
            if (string.IsNullOrEmpty(tb_addVariable.Text))
            {
                tb_addVariable.Tag = true; // Not Valid Text - Don't display error - Add button should be disable though
                return;
            }

            var isValid = DisplayValidationHelper.IsValidVariableType(tb_addVariable.Text, DisplayVariableTypeAllowedEnum.Vars);
            if (!isValid)
            {
                tb_addVariable.Tag = false; // Display error
                return;
            }

            isValid = SoMachineBasicContext.Instance.PlcObjects.GetPlcObject(tb_addVariable.Text.ToUpperInvariant(), false) != null;
            if (!isValid)
            {
                tb_addVariable.Tag = false; // Display Error
                return;
            }

            tb_addVariable.Tag = true;
        }
        #endregion

        #region Propries

        private void OnDataGridSelectionChanged(object sender, DataGridSelectionChangedEventArgs e)
        {
            if (_presenter != null)
            {
                _presenter.SelectedAlarms = new List<AlarmItem>();
                foreach (AlarmItem item in dataGrid.SelectedItems)
                {
                    _presenter.SelectedAlarms.Add(item);
                }
            }
        }

        /// <summary>
        /// This will be set to true when the Text Properties is changed by this class and set back
        /// to false after the change is handles by this class.
        /// This to avoid to request a check each time the Text Properties is set inside this class.
        /// </summary>
        private bool IsHandlingText
        {
            get { return _isHandlingText; }
            set { _isHandlingText = value; }
        }

        private void TextBoxBase_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            DisplayTextSizeHelper.TextChanged_CheckSize(sender, e, 120, ref _isHandlingText);
        }

        private void DataGrid_OnLostFocus(object sender, RoutedEventArgs e)
        {
            if (_presenter != null)
            {
                _presenter.SelectedPageSaveToModel();
            }
        }
        #endregion
    }
}
