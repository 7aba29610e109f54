using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ConfigurationBehavior;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Debug;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.MemoryConsumption;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.App
{
    /// <summary>
    /// Stands where the program workspace will be, over the object configuration grid: shows the tool
    /// the program tree selects (the program messages, the memory consumption, a watch list, the CPU behaviour), and
    /// hides for the other nodes. The messages and the memory consumption need the program built:
    /// their node checks it first.
    /// </summary>
    public class ProgramToolHost : ContentControl
    {
        public ProgramToolHost()
        {
            this.Background = System.Windows.Media.Brushes.White;
            this.Visibility = System.Windows.Visibility.Collapsed;
            PresenterHelper.Suscribe<ProgramTreeSelectionChangeEvent, ProgramTreeSelectionChangeEventArgs>(this.OnTreeSelectionChanged, ThreadOption.UIThread);
        }

        private void OnTreeSelectionChanged(ProgramTreeSelectionChangeEventArgs args)
        {
            var project = SoMachineBasicContext.Instance.CurrentProject;
            switch (args.ProgramTreeItemType)
            {
                case ProgramTreeItemType.Debug:
                    ServiceLocator.Current.GetInstance<IDebugMessageService>().CheckProgram(project);
                    this.Content = this.Content as ProgramDebugView ?? new ProgramDebugView();
                    break;
                case ProgramTreeItemType.MemoryConsumption:
                    ServiceLocator.Current.GetInstance<IDebugMessageService>().CheckProgram(project);
                    this.Content = new MemoryConsumptionView();
                    break;
                case ProgramTreeItemType.WatchObjectsList:
                    this.Content = this.Content as WatchListHost ?? new WatchListHost();
                    break;
                case ProgramTreeItemType.CpuBehavior:
                    this.Content = new CpuBehaviorConfiguration { DataContext = project.SoftwareConfiguration.CpuBehavior };
                    break;
                default:
                    this.Content = null;
                    break;
            }

            this.Visibility = this.Content != null ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }
    }
}
