/*
 * Hosts the grid that edits the CPU's discrete output settings and keeps its FallbackValue column
 * header in step with the current project's MaintainOnFallback flag, showing the maintain-value
 * text when the flag is set and the fallback-value text otherwise. The header is set once in the
 * constructor and again on each Loaded. Loaded also subscribes to PropertyChanged on the project's
 * CpuBehavior, so later flag changes retitle the column. On Unloaded the control closes any open
 * cell edit and drops that subscription.
 */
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
        /// <summary>
        /// The CpuBehavior instance that currently holds this control's PropertyChanged handler. It
        /// is kept so that exact instance can be unsubscribed on reload or unload, even after the
        /// project's CpuBehavior has been replaced.
        /// </summary>
        private Entities.Program.CpuBehaviorConfiguration _cpuBehavior;

        public DiscretOutputsCpuConfiguration()
        {
            InitializeComponent();
            // Closes any cell edit still open when the control leaves the visual tree, so a
            // half-typed value is not left pending in the grid.
            this.Unloaded += ApplyCancelButtons_ApplyButtonClick;

            var columnResizeHelper = new Helpers.GridColumnResizeHelper();
            columnResizeHelper.AjustColumnsSize(DiscretOutputsDatagrid, new List<int>() { 6 });
            DiscretOutputsDatagrid.Columns["FallbackValue"].Title = Entities.SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior.MaintainOnFallback ? DisplayModules.Resources.LocalizationResources.headerMaintainValue : DisplayModules.Resources.LocalizationResources.headerFallBackValue;
            this.Loaded += DiscretOutputsCpuConfiguration_Loaded;
            this.Unloaded += DiscretOutputsCpuConfiguration_Unloaded;
        }

        private void DiscretOutputsCpuConfiguration_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once. Removing the old subscription first keeps a single
            // handler attached and releases the CpuBehavior of a project that is no longer
            // current.
            if (_cpuBehavior != null)
            {
                _cpuBehavior.PropertyChanged -= CpuBehavior_PropertyChanged;
            }
            _cpuBehavior = Entities.SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior;
            _cpuBehavior.PropertyChanged += CpuBehavior_PropertyChanged;
            DiscretOutputsDatagrid.Columns["FallbackValue"].Title = _cpuBehavior.MaintainOnFallback ? DisplayModules.Resources.LocalizationResources.headerMaintainValue : DisplayModules.Resources.LocalizationResources.headerFallBackValue;
        }

        private void DiscretOutputsCpuConfiguration_Unloaded(object sender, RoutedEventArgs e)
        {
            _cpuBehavior.PropertyChanged -= CpuBehavior_PropertyChanged;
        }

        private void CpuBehavior_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "MaintainOnFallback")
            {
                DiscretOutputsDatagrid.Columns["FallbackValue"].Title = Entities.SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior.MaintainOnFallback ? DisplayModules.Resources.LocalizationResources.headerMaintainValue : DisplayModules.Resources.LocalizationResources.headerFallBackValue;
            }
        }

        private void ForceEndEdit()
        {
            try
            {
                // If committing the edit throws, the edit is discarded instead, so an invalid cell
                // value does not make the unload fail.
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
