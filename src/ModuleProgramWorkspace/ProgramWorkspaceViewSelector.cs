/*
 * Maps a WorkspaceViewType item to a DataTemplate found by resource key from the container. Values
 * without a case get the "NoTemplate" resource.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    public class ProgramWorkspaceViewSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var frameWorkElement = container as FrameworkElement;
            // When the container is not a FrameworkElement or the item is not a WorkspaceViewType,
            // the method returns null.
            if (frameWorkElement != null &&
                item is WorkspaceViewType)
            {
                var workspaceViewType = (WorkspaceViewType) item;
                switch (workspaceViewType)
                {
                    
                    case WorkspaceViewType.WatchList:
                        // FindResource searches the container's resources, then its ancestors' and
                        // the application's, and throws if a key is absent. The as-cast gives null
                        // when the resource is not a DataTemplate.
                        return frameWorkElement.FindResource("WatchListTemplate") as DataTemplate;
                    case WorkspaceViewType.TaskFast:
                        return frameWorkElement.FindResource("TaskFastTemplate") as DataTemplate;
                    case WorkspaceViewType.TaskMaster:
                        // The key "TaskMastTemplate" is spelled differently from the enum member,
                        // so the resource must use exactly this key.
                        return frameWorkElement.FindResource("TaskMastTemplate") as DataTemplate;
                    case WorkspaceViewType.CpuBehaviour:
                        return frameWorkElement.FindResource("CpuBehaviourTemplate") as DataTemplate;
                    case WorkspaceViewType.Memory:
                        return frameWorkElement.FindResource("MemoryConsumptionTemplate") as DataTemplate;
                    default:
                        return frameWorkElement.FindResource("NoTemplate") as DataTemplate;
                }
            }
            return null;
        }
    }
}
