/*
 * Selection list for a free POU that turns a double-click into its view model's command. The
 * command runs with a null parameter, and only when the data context is a FreePouSelectorViewModel
 * with both a selected item and a command set. In every other case the double-click is ignored and
 * nothing is raised.
 */
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    /// <summary>
    /// The selection of a free POU, on a <see cref="FreePouSelectorViewModel"/>.
    /// </summary>
    public partial class FreePouSelectorUserControl : UserControl
    {
        public FreePouSelectorUserControl()
        {
            this.InitializeComponent();
        }

        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var viewModel = this.DataContext as FreePouSelectorViewModel;
            if (viewModel != null && viewModel.SelectedItem != null && viewModel.MouseDoubleClickCommand != null)
            {
                viewModel.MouseDoubleClickCommand.Execute(null);
            }
        }
    }
}
