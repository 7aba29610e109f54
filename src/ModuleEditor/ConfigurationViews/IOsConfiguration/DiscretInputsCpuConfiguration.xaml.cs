using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    /// <summary>
    /// Interaction logic for DiscretInputsCpuConfiguration.xaml
    /// </summary>
    public partial class DiscretInputsCpuConfiguration : UserControl
    {
        public DiscretInputsCpuConfiguration()
        {
            InitializeComponent();

            Unloaded += ApplyCancelButtons_ApplyButtonClick;
            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(DiscreteInputCpudatagrid, new List<int>() { 3, 7, 10 });
        }

        /// <summary>
        /// Forces the end edit.
        /// </summary>
        private void ForceEndEdit()
        {
            try
            {
                DiscreteInputCpudatagrid.EndEdit();
            }
            catch
            {
                DiscreteInputCpudatagrid.CancelEdit();
            }
        }

        /// <summary>
        /// Applies the cancel buttons apply button click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            ForceEndEdit();
        }
    }
}
