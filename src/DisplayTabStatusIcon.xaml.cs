/*
 * Status icon whose Visibility is bound in code to the serial line modem reference of the current
 * project's PLC. A click sends the main presenter's attached view to the display error window.
 */
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules
{
    public partial class DisplayTabStatusIcon : UserControl
    {
        public DisplayTabStatusIcon()
        {
            InitializeComponent();

            // The source is the context singleton, not the DataContext, so the full property path
            // is resolved from that instance. The converter turns the modem reference into the
            // Visibility value.
            var binding = new System.Windows.Data.Binding
            {
                Source = SoMachineBasicContext.Instance,
                Path = new System.Windows.PropertyPath("CurrentProject.HardwareConfiguration.Plc.SerialLineConfiguration.ModemReference"),
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged,
                Converter = new ModemNameToVisibilityConverter(),
                Mode = System.Windows.Data.BindingMode.TwoWay
            };
            // This runs after InitializeComponent, so the binding replaces any local Visibility
            // value the markup set.
            SetBinding(VisibilityProperty, binding);
        }

        private void OnIconStatusClick(object sender, MouseButtonEventArgs e)
        {
            // With no MainPresenter in DataContext, the click is ignored.
            var mainPresenter = DataContext as MainPresenter;

            if (mainPresenter != null)
            {
                mainPresenter.AttachedView.NavigateToDisplayErrorWindow();
            }
        }
    }
}
