/*
 * Code-behind for the range monitoring control; its constructor only loads the XAML-defined
 * content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring
{
    /// <summary>
    /// Interaction logic for RangeMonitoringControl.xaml
    /// </summary>
    public partial class RangeMonitoringControl
    {
        public RangeMonitoringControl()
        {
            InitializeComponent();
        }
    }
}
