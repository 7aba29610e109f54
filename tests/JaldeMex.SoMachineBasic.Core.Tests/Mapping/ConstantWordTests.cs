using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Services.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.Mapping
{
    public class ConstantWordTests
    {
        [Fact]
        public void AConstantIsEnteredInEachBaseAndAnEntryItsBaseRefusesIsTheRowsFault()
        {
            var constant = new WordObject();
            var row = new WordObjectViewModel(constant);

            row.BinaryValue = "101";
            Assert.Equal(5, row.Value);
            row.HexaValue = "ffff";
            Assert.Equal(-1, row.DecimalValue);
            Assert.Equal("1111111111111111", row.BinaryValue);
            row.AsciiValue = "AB";
            Assert.Equal("4142", row.HexaValue);
            Assert.Null(row.Error);

            row.BinaryValue = "102";
            Assert.NotNull(row.Error);
            Assert.Equal(0x4142, row.Value);
            Assert.False(row.SetClean());
            row.HexaValue = "12345";
            Assert.NotNull(row.Error);

            row.DecimalValue = 7;
            Assert.True(row.SetClean());
            Assert.Equal(7, constant.Value);
        }

        [Fact]
        public void AConstantWordsFloatIsItsWordAndTheNextOne()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            new MappingService().Allocate(SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.ConstantWords, ProgramTreeItemType.ConstantBitByte, 2);
            var controller = new MappingController { SelectedMappingType = ProgramTreeItemType.ConstantBitByte };
            var rows = controller.AllDataObjectsVm.Cast<WordObjectViewModel>().ToList();

            rows[0].FloatValue = 1.5f;
            Assert.Equal(new short[] { 0, 0x3FC0 }, rows.Select(r => r.Value));
            Assert.Equal(1.5f, rows[0].FloatValue);
            Assert.Null(rows[1].FloatValue);
            Assert.True(controller.ApplyAll());
        }
    }
}
