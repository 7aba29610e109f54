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
        /// Makes a new page of a template, under the names the files give each template; any other template
        /// gives a page with a header and a footer only.
        /// </summary>
        public static DisplayPage CreateTemplate(TemplateType templateType)
        {
            switch (templateType)
            {
                case TemplateType.Menu:
                case TemplateType.PopupMenu:
                case TemplateType.MenuTemplate:
                    return new MenuTemplate();
                case TemplateType.Monitor:
                case TemplateType.MonitorTemplate:
                    return new MonitorTemplate();
                case TemplateType.ControlTable:
                case TemplateType.CtrlTable:
                case TemplateType.CtrlTableTemplate:
                    return new CtrlTableTemplate();
                case TemplateType.ControlTableMono:
                    return new CtrlTableTemplateMono();
                case TemplateType.BarGraph:
                    return new BarGraphTemplate();
                case TemplateType.DoubleBarGraph:
                case TemplateType.FlowMeterPage:
                    return new DoubleBarGraphTemplate();
                case TemplateType.Vumeter:
                case TemplateType.VURoundable:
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
