/*
 * Shows every user label in a grid with a read-only key column and one text column per activated
 * language of the shared label manager. The columns are rebuilt whenever the manager reports that
 * its activated languages changed.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor.UserLabels
{
    /// <summary>
    /// The user labels of the display application: the languages it carries, and the labels with
    /// a column of texts per activated language.
    /// </summary>
    public partial class MainUserLabelsConfigurationView : UserControl
    {
        /// <summary>
        /// The manager's static Instance. This view binds its root to it and listens to its
        /// property changes.
        /// </summary>
        private readonly UserLabelManagerViewModel _manager = UserLabelManagerViewModel.Instance;

        public MainUserLabelsConfigurationView()
        {
            this.InitializeComponent();
            this.root.DataContext = this._manager;
            this._manager.PropertyChanged += this.OnManagerPropertyChanged;
            this.BuildColumns();
        }

        private void OnManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ActivatedLanguages")
            {
                this.BuildColumns();
            }
        }

        /// <summary>
        /// Clears and re-adds all columns so the grid matches the current language list. Each
        /// language column binds through the row's indexer with the language code, so a code fr
        /// gives the path [fr].
        /// </summary>
        private void BuildColumns()
        {
            this.dataGrid.Columns.Clear();
            this.dataGrid.Columns.Add(new DataGridTextColumn { Header = "Key", Binding = new Binding("Key"), IsReadOnly = true });
            foreach (var language in this._manager.ActivatedLanguages)
            {
                this.dataGrid.Columns.Add(new DataGridTextColumn { Header = language.Name, Binding = new Binding("[" + language.Code + "]") });
            }
        }
    }
}
