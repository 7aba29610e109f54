/*
 * Code-behind for a WPF user control that configures a double-bar graph widget; the constructor
 * loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    /// <summary>
    /// Interaction logic for GraphDoubleBarWidgetConfigurationView.xaml
    /// </summary>
    public partial class GraphDoubleBarWidgetConfigurationView : System.Windows.Controls.UserControl
    {
        public GraphDoubleBarWidgetConfigurationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The body leaves the event arguments untouched, so the context menu opens normally.
        /// </summary>
        private void HandlerContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
        }
    }
}
