using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    /// <summary>
    /// Interaction logic for DiscretOutputsCpuConfiguration.xaml
    /// </summary>
    public partial class DiscretOutputsCpuConfiguration : UserControl
    {
        public DiscretOutputsCpuConfiguration()
        {
            InitializeComponent();
            this.Unloaded += ApplyCancelButtons_ApplyButtonClick;

            var columnResizeHelper = new Helpers.GridColumnResizeHelper();
            columnResizeHelper.AjustColumnsSize(DiscretOutputsDatagrid, new List<int>() { 6 });
            DiscretOutputsDatagrid.Columns["FallbackValue"].Title = Entities.SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior.MaintainOnFallback ? DisplayModules.Resources.LocalizationResources.headerMaintainValue : DisplayModules.Resources.LocalizationResources.headerFallBackValue;
            Entities.SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "MaintainOnFallback")
                {
                    DiscretOutputsDatagrid.Columns["FallbackValue"].Title = Entities.SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior.MaintainOnFallback ? DisplayModules.Resources.LocalizationResources.headerMaintainValue : DisplayModules.Resources.LocalizationResources.headerFallBackValue;
                }
            };
        }

        private void ForceEndEdit()
        {
            try
            {
                DiscretOutputsDatagrid.EndEdit();
            }
            catch
            {
                DiscretOutputsDatagrid.CancelEdit();
            }
        }

        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            ForceEndEdit();
        }
    }
}
