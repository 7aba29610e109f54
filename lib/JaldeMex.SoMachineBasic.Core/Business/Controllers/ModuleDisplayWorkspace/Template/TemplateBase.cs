using System;
using System.Linq;
using System.Runtime.Serialization;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template
{
    /// <summary>
    /// A page made from a template: the template lays its items out; the page can be converted to a plain
    /// page (advanced mode) holding the same items.
    /// </summary>
    public abstract class TemplateBase : DisplayPage
    {
        protected TemplateBase(TemplateType templateId)
        {
            this.TemplateId = templateId;
        }

        public override bool IsTemplate
        {
            get { return true; }
        }

        /// <summary>
        /// Makes a plain page of the same name, items and events, with a new identifier.
        /// </summary>
        public DisplayPage ConvertToPage()
        {
            var model = this.ToPageModel();
            model.TemplateId = TemplateType.EmptyPage;
            var page = new DisplayPage();
            page.FromPageModel(model);
            page.SetImported();
            return page;
        }
    }

    /// <summary>
    /// A template with a header (its title, item 0) and a footer of four buttons (item 1).
    /// </summary>
    public class EmptyTemplate : TemplateBase
    {
        public EmptyTemplate()
            : this(TemplateType.EmptyTemplate)
        {
        }

        protected EmptyTemplate(TemplateType templateId)
            : base(templateId)
        {
            this.AddElement(new HeaderViewModel());
            this.AddElement(new FooterViewModel());
        }

        public HeaderViewModel Header
        {
            get { return (HeaderViewModel)this.Elements[0]; }
        }

        public FooterViewModel Footer
        {
            get { return (FooterViewModel)this.Elements[1]; }
        }

        /// <summary>
        /// Sets the caption of a footer button: the help button is R2, the alarm list and the direct
        /// acknowledgement buttons are R3.
        /// </summary>
        public void SetButtonCaption(ButtonId buttonId, bool isLabel, string caption)
        {
            this.Footer.SetCaption(buttonId == ButtonId.BTNID_HELP ? 1 : 2, isLabel, caption);
        }

        /// <summary>
        /// Makes the event of the help button (R2) show the alarm page, adding the event if needed.
        /// </summary>
        protected void SetAlarmAction()
        {
            var button = this.Events.FirstOrDefault(e => e.IsButtonEvent(ButtonId.BTNID_HELP));
            if (button == null)
            {
                button = new EventSelectorProperty(new KP_Action { Event = EventType.Press }, true) { Page = this, ButtonId = ButtonId.BTNID_HELP };
                this.Events.Add(button);
            }

            button.ActionSelector.TypeAction = ActionType.AlarmVisu;
        }

        public override void FromPageModel(KP_Page model)
        {
            base.FromPageModel(model);
            if (!(this.Elements.FirstOrDefault() is HeaderViewModel))
            {
                this.Elements.Insert(0, new HeaderViewModel());
            }

            if (this.Elements.Count < 2 || !(this.Elements[1] is FooterViewModel))
            {
                var footer = new FooterViewModel();
                this.Elements.Insert(1, footer);
                if (model.Zones.Count > 1)
                {
                    footer.FromZone(model.Zones[1]);
                }
            }
        }
    }

    /// <summary>
    /// The export of a page to a file: the page, the application it was taken from (its actions and alarms)
    /// and the functional level of the project, which the importing project must reach.
    /// </summary>
    [DataContract]
    public class ExportPage
    {
        [DataMember]
        public KP_Page Page { get; set; }

        [DataMember]
        public KP_Application Screen { get; set; }

        [DataMember]
        public ManagementLevel FunctionalLevel { get; set; }
    }

    /// <summary>
    /// A template page whose grid of items is refreshed when the variables it shows change.
    /// </summary>
    public interface IGridTemplate
    {
        void RefreshGrid();
    }
}
