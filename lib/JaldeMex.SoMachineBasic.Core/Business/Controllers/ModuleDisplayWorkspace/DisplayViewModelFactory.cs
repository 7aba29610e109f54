using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// Makes the item view models of a page: a new item of an editor tool, or an item read from its model.
    /// </summary>
    public static class DisplayViewModelFactory
    {
        /// <summary>
        /// Makes the item a tool places; null for the tools that place nothing (pointer, selection).
        /// </summary>
        public static DisplayGraphicsBaseViewModel GetViewModel(ToolsType tool)
        {
            switch (tool)
            {
                case ToolsType.HorizontalLine:
                    return new LineViewModel { Orientation = LineViewModel.LineOrientation.Horizontal };
                case ToolsType.VerticalLine:
                    return new LineViewModel { Orientation = LineViewModel.LineOrientation.Vertical };
                case ToolsType.Rectangle:
                    return new RectangleViewModel();
                case ToolsType.Text:
                    return new TextBoxViewModel();
                case ToolsType.IO:
                    return new IOBoxViewModel();
                case ToolsType.Memory:
                    return new MemoryBoxViewModel();
                case ToolsType.Content:
                    return new ContentBoxViewModel();
                case ToolsType.VuMeter:
                    return new ContentBoxViewModel { DataObject = new ValueGraphViewModel(Graph.VuMeter) };
                case ToolsType.BarGraph:
                    return new ContentBoxViewModel { DataObject = new ValueGraphViewModel(Graph.Bar) };
                case ToolsType.Scroll:
                    return new ScrollPanelViewModel();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Makes the item of a model; an unknown kind gives a plain content box.
        /// </summary>
        public static DisplayGraphicsBaseViewModel Create(KP_Object model)
        {
            var type = typeof(DisplayGraphicsBaseViewModel).Assembly.GetTypes()
                .FirstOrDefault(t => t.Name == model.Kind && typeof(DisplayGraphicsBaseViewModel).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);
            var item = (DisplayGraphicsBaseViewModel)Activator.CreateInstance(type ?? typeof(ContentBoxViewModel));
            item.FromModel(model);
            return item;
        }
    }
}
