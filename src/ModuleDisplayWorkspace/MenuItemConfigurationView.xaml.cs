using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    /// <summary>
    /// The lines of a menu page (the items selector's menu slot).
    /// </summary>
    public partial class MenuItemConfigurationView : System.Windows.Controls.UserControl
    {
        public MenuItemConfigurationView()
        {
            InitializeComponent();
        }

        private void OnDataGridSelectionChanged(object sender, Xceed.Wpf.DataGrid.DataGridSelectionChangedEventArgs e)
        {
            // The presenter removes the rows selected, as the monitor view hands them.
            var presenter = this.dataGrid.DataContext as DisplayEditorPresenter;
            if (presenter != null)
            {
                presenter.SelectedItems = this.dataGrid.SelectedItems.Cast<ScrollPanelObjectViewModel>().ToList();
            }
        }
    }
}
