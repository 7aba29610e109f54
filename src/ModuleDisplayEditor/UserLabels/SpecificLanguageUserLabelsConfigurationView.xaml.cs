/*
 * Shows the user labels of the shared manager in a grid with a read-only key column and a single
 * text column for the manager's selected language. That column is replaced whenever the selection
 * changes while the view is loaded.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor.UserLabels
{
    /// <summary>
    /// The texts of the user labels in the language selected in the page list.
    /// </summary>
    public partial class SpecificLanguageUserLabelsConfigurationView : UserControl
    {
        public SpecificLanguageUserLabelsConfigurationView()
        {
            this.InitializeComponent();
            var manager = UserLabelManagerViewModel.Instance;
            this.dataGrid.DataContext = manager;
            this.dataGrid.Columns.Add(new DataGridTextColumn { Header = "Key", Binding = new Binding("Key"), IsReadOnly = true });

            // The language column follows the language selected in the page list, set before or after the view is made.
            PropertyChangedEventHandler selectedLanguageChanged = (sender, e) =>
            {
                if (e.PropertyName == "SelectedLanguage")
                {
                    this.ShowSelectedLanguage(manager);
                }
            };
            // Subscribing on Loaded and unsubscribing on Unloaded limits the handler to the time
            // the view is loaded. The refresh on load picks up a selection that changed while the
            // view was unloaded.
            this.Loaded += (sender, e) =>
            {
                manager.PropertyChanged += selectedLanguageChanged;
                this.ShowSelectedLanguage(manager);
            };
            this.Unloaded += (sender, e) => manager.PropertyChanged -= selectedLanguageChanged;
            // Also fills the column at construction, before the view is first loaded.
            this.ShowSelectedLanguage(manager);
        }

        private void ShowSelectedLanguage(UserLabelManagerViewModel manager)
        {
            // Removes every column after the key column at index 0, so at most one language column
            // remains.
            while (this.dataGrid.Columns.Count > 1)
            {
                this.dataGrid.Columns.RemoveAt(1);
            }

            // With no language selected, only the key column is shown.
            if (manager.SelectedLanguage != null)
            {
                this.dataGrid.Columns.Add(new DataGridTextColumn { Header = manager.SelectedLanguage.Name, Binding = new Binding("[" + manager.SelectedLanguage.Code + "]") });
            }
        }
    }
}
