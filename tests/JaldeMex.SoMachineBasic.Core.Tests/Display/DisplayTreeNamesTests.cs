/*
 * Pins the display editor's naming contracts: which owner kind each footer button's text property
 * carries, which enum names share a value, the management level the catalogue gives several
 * versions, and which template id each template class or factory alias yields. Many checks compare
 * two enum members directly, so they hold only while both names keep the same underlying value.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Display
{
    public class DisplayTreeNamesTests
    {
        [Fact]
        public void AFootersButtonsCarryTheKindsThePageTreeAsksForAndAPageNodeIsOneKind()
        {
            // A footer built directly, not through a template, carries these owner kinds; the
            // monitor template below gives its footer other kinds.
            var footer = new FooterViewModel();

            Assert.Equal(ApplicationOwnerType.MenuDisplayDownButton, footer.R2TextProperty.OwnerType);
            Assert.Equal(ApplicationOwnerType.Output_Folder_SectionNode, footer.R3TextProperty.OwnerType);
            Assert.Equal(ApplicationOwnerType.DiagnosisButtonActive, footer.R4TextProperty.OwnerType);
            // Assert.Equal on two enum members passes only when both names share one underlying
            // value, so this asserts an alias rather than a computed result.
            Assert.Equal(ApplicationOwnerType.PageRangeOwner, ApplicationOwnerType.DisplayMenu);
            Assert.NotEqual(ApplicationOwnerType.Page, ApplicationOwnerType.OperatorApplication);
        }

        [Fact]
        public void AMonitorPagesTrendRegistersAndAnimationsNodesAreItsFooterButtons()
        {
            // The cast assumes the monitor template puts its footer at index 1 of Elements; any
            // other element there throws InvalidCastException before an assertion runs.
            var footer = (FooterViewModel)TemplateFactory.CreateTemplate(TemplateType.MonitorTemplate).Elements[1];

            Assert.Equal(ApplicationOwnerType.TrendString, footer.R2TextProperty.OwnerType);
            Assert.Equal(ApplicationOwnerType.RegistersString, footer.R3TextProperty.OwnerType);
            Assert.Equal(ApplicationOwnerType.DisplaysString, footer.R4TextProperty.OwnerType);
        }

        [Fact]
        public void TheCatalogsLevelsAreTheNumbersTheDisplayComparesWith()
        {
            // The service is built from the catalogue's own version list, so these values follow
            // that list; casting to int checks the exact numbers and not just their order.
            var levels = new ManagementLevelService(new CatalogueService().Versions);

            Assert.True((int)levels.GetManagementLevel(new Version(1, 0)) < 12);
            Assert.Equal(12, (int)levels.GetManagementLevel(new Version(1, 4)));
            Assert.Equal(16, (int)levels.GetManagementLevel(new Version(1, 5)));
            // For 1.6 and 1.7 only the order is fixed: the later version must get the higher
            // level.
            Assert.True(levels.GetManagementLevel(new Version(1, 7)) > levels.GetManagementLevel(new Version(1, 6)));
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
            // The id read back from a MenuTemplate request must be PopupMenu; this passes whether
            // the two names share a value or the template reports that id itself.
            Assert.Equal(TemplateType.PopupMenu, TemplateFactory.CreateTemplate(TemplateType.MenuTemplate).TemplateId);
            Assert.Equal(TemplateType.CtrlTableTemplate, new CtrlTableTemplate().TemplateId);
            Assert.Equal(TemplateType.VarWatchlistTemplate, TemplateFactory.CreateTemplate(TemplateType.ControlTableMono).TemplateId);
            Assert.Equal(TemplateType.AlarmView, new AlarmVizuPage().TemplateId);
            Assert.NotEqual(TemplateType.AlarmView, new AlarmHistoryPage().TemplateId);
            // Converting a bar-graph template to a page yields a page whose id is EmptyPage.
            Assert.Equal(TemplateType.EmptyPage, new BarGraphTemplate().ConvertToPage().TemplateId);
        }
    }
}
