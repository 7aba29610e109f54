/*
 * Gives this items control its own default style, looked up by its type, so its template and item
 * layout come from theme resources.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring
{
    public class CustomInstructionMonitoringControl : ItemsControl
    {
        static CustomInstructionMonitoringControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomInstructionMonitoringControl),
                new FrameworkPropertyMetadata(typeof(CustomInstructionMonitoringControl)));
        }
    }
}
