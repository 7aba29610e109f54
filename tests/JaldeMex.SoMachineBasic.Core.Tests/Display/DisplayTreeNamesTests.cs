using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Display
{
    public class DisplayTreeNamesTests
    {
        [Fact]
        public void AFootersButtonsCarryTheKindsThePageTreeAsksForAndAPageNodeIsOneKind()
        {
            var footer = new FooterViewModel();

            Assert.Equal(ApplicationOwnerType.MenuDisplayDownButton, footer.R2TextProperty.OwnerType);
            Assert.Equal(ApplicationOwnerType.Output_Folder_SectionNode, footer.R3TextProperty.OwnerType);
            Assert.Equal(ApplicationOwnerType.DiagnosisButtonActive, footer.R4TextProperty.OwnerType);
            Assert.Equal(ApplicationOwnerType.PageRangeOwner, ApplicationOwnerType.DisplayMenu);
            Assert.NotEqual(ApplicationOwnerType.Page, ApplicationOwnerType.OperatorApplication);
        }

        [Fact]
        public void TheRootNodesOfThePageTreeAreTheKindsTheEditorOpensAViewFor()
        {
            Assert.Equal(ApplicationOwnerType.LogicalOwner, ApplicationOwnerType.Application);
            Assert.Equal(ApplicationOwnerType.UnknowOwner, ApplicationOwnerType.MainDisplay);
            Assert.Equal(ApplicationOwnerType.UserLabelCSVImport, ApplicationOwnerType.Language);
            Assert.Equal(ToolsType.Selection, ToolsType.Pointer);
        }

        [Fact]
        public void ATemplateMadeUnderAnyOfItsNamesCarriesTheNameItsTreeFactoryAndEditorAsk()
        {
            Assert.IsType<MenuTemplate>(TemplateFactory.CreateTemplate(TemplateType.Base_V3020));
            Assert.Equal(TemplateType.PopupMenu, TemplateFactory.CreateTemplate(TemplateType.MenuTemplate).TemplateId);
            Assert.Equal(TemplateType.CtrlTableTemplate, new CtrlTableTemplate().TemplateId);
            Assert.Equal(TemplateType.VarWatchlistTemplate, TemplateFactory.CreateTemplate(TemplateType.ControlTableMono).TemplateId);
            Assert.Equal(TemplateType.AlarmView, new AlarmVizuPage().TemplateId);
            Assert.NotEqual(TemplateType.AlarmView, new AlarmHistoryPage().TemplateId);
            Assert.Equal(TemplateType.EmptyPage, new BarGraphTemplate().ConvertToPage().TemplateId);
        }
    }
}
