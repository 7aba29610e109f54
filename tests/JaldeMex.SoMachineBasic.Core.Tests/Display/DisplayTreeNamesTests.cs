using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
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
    }
}
