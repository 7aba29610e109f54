using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template
{
    /// <summary>
    /// Makes the pages of the display: a new page of a template, or a page read from the project.
    /// </summary>
    public static class TemplateFactory
    {
        /// <summary>
        /// Makes a new page of a template (each kind under any of its names); any other template
        /// gives a page with a header and a footer only.
        /// </summary>
        public static DisplayPage CreateTemplate(TemplateType templateType)
        {
            switch (templateType)
            {
                case TemplateType.Menu:
                    return new MenuTemplate();
                case TemplateType.Monitor:
                    return new MonitorTemplate();
                case TemplateType.CtrlTable:
                    return new CtrlTableTemplate();
                case TemplateType.ControlTableMono:
                    return new CtrlTableTemplateMono();
                case TemplateType.BarGraph:
                    return new BarGraphTemplate();
                case TemplateType.DoubleBarGraph:
                    return new DoubleBarGraphTemplate();
                case TemplateType.VuMeter:
                    return new VuMeterTemplate();
                case TemplateType.EmptyPage:
                    return new DisplayPage();
                default:
                    return new EmptyTemplate();
            }
        }

        /// <summary>
        /// Reads a page of the project: the home page and the operating application's pages; null for the
        /// other setup pages, which the editor makes itself.
        /// </summary>
        public static DisplayPage LoadFromModel(KP_Page model, KP_Application application)
        {
            DisplayPage page = SetupPage.Create(model.Name);
            if (page != null && !(page is HomePage))
            {
                return null;
            }

            page = page ?? CreateTemplate(model.TemplateId);
            page.FromPageModel(model);
            page.SetModel(application);
            return page;
        }
    }
}
