using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property
{
    /// <summary>
    /// An item of a scroll panel: up to three boxes, one per column.
    /// </summary>
    public class ScrollPanelObjectViewModel : DisplayBaseViewModel
    {
        public ScrollPanelObjectViewModel()
        {
            this.FirstElement = new ContentBoxViewModel();
            this.SecondElement = new ContentBoxViewModel();
            this.ThirdElement = new ContentBoxViewModel();
        }

        public ContentBoxViewModel FirstElement { get; private set; }

        public ContentBoxViewModel SecondElement { get; private set; }

        public ContentBoxViewModel ThirdElement { get; private set; }

        /// <summary>
        /// Makes the item of a model, of the kind the model names (a menu item, a plain item).
        /// </summary>
        public static ScrollPanelObjectViewModel Create(KP_Object model)
        {
            var type = typeof(ScrollPanelObjectViewModel).Assembly.GetTypes().FirstOrDefault(t => t.Name == model.Kind && typeof(ScrollPanelObjectViewModel).IsAssignableFrom(t));
            var item = (ScrollPanelObjectViewModel)Activator.CreateInstance(type ?? typeof(ScrollPanelObjectViewModel));
            item.FromModel(model);
            return item;
        }

        /// <summary>Writes the item to the model: its boxes, in column order.</summary>
        public virtual KP_Object ToModel()
        {
            var model = new KP_Object { Kind = this.GetType().Name };
            model.Objects.Add(this.FirstElement.ToModel());
            model.Objects.Add(this.SecondElement.ToModel());
            model.Objects.Add(this.ThirdElement.ToModel());
            return model;
        }

        /// <summary>Reads the item's boxes from the model.</summary>
        public virtual void FromModel(KP_Object model)
        {
            var boxes = new[] { this.FirstElement, this.SecondElement, this.ThirdElement };
            for (int i = 0; i < boxes.Length && i < model.Objects.Count; i++)
            {
                boxes[i].FromModel(model.Objects[i]);
            }
        }
    }
}
