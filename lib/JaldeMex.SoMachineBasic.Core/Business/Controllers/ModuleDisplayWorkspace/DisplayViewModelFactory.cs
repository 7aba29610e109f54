using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// Makes the item view model of a page's object from its model, by the kind the model names.
    /// </summary>
    public static class DisplayViewModelFactory
    {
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
