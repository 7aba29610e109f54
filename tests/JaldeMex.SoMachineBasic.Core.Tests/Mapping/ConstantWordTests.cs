/*
 * Tests the constant word grid row, which edits one 16-bit value as binary, hexadecimal, decimal
 * or ASCII text, and the workspace grid that can regroup those words as double words or floats.
 * The first test drives a row on its own and writes to its WordObject only through SetClean. The
 * second test puts a project into the shared context singleton and uses the workspace shared with
 * the program tree tests, so it depends on that shared state.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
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
            // "ffff" sets all 16 bits, so the signed decimal reads -1 and the binary view shows
            // sixteen ones.
            row.HexaValue = "ffff";
            Assert.Equal(-1, row.DecimalValue);
            Assert.Equal("1111111111111111", row.BinaryValue);
            // The two characters have codes 0x41 and 0x42, so the hex view becomes "4142".
            row.AsciiValue = "AB";
            Assert.Equal("4142", row.HexaValue);
            Assert.Null(row.Error);

            // "2" is not a binary digit, so the row keeps an error and its last good value,
            // 0x4142.
            row.BinaryValue = "102";
            Assert.NotNull(row.Error);
            Assert.Equal(0x4142, row.Value);
            Assert.False(row.SetClean());
            // Five hex digits need more than 16 bits, and 40000 is above the Int16 maximum of
            // 32767, so both entries leave an error.
            row.HexaValue = "12345";
            Assert.NotNull(row.Error);
            row.DecimalValue = 40000;
            Assert.NotNull(row.Error);

            // A valid entry clears the error, and only then does SetClean succeed and write 7 to
            // the WordObject.
            row.DecimalValue = 7;
            Assert.True(row.SetClean());
            Assert.Equal(7, constant.Value);
        }

        [Fact]
        public void TheWorkspaceShowsConstantWordsAsDoubleWordsOrFloatsThatTakeTheWordAndTheNextOne()
        {
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            var pou = new IlLadderPou();
            // The rung uses the float %KF2, which covers constant words 2 and 3, so only those
            // rows are marked used.
            pou.RungEntities.Add(new RungEntity { IlCode = "LD TRUE\n[%MF0 := %KF2]" });
            SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MastPous.Add(pou);
            var workspace = Tests.Program.ProgramTreeTests.SharedWorkspace;
            workspace.SelectedMappingType = ProgramTreeItemType.ConstantBitByte;
            workspace.UpdateDataObjectsViewModel();
            var rows = workspace.AllDataObjectsVm.Cast<WordObjectViewModel>().ToList();
            Assert.Equal(new[] { false, false, true, true }, rows.Select(r => r.Used));

            // In double word view rows are paired, so row 1 shows %KD1 and the command to pick
            // that same view is disabled.
            workspace.SelectMemoryTypeCommandExecute(MemoryTypeEnum.Double);
            Assert.False(workspace.SelectMemoryTypeCommandCanExecute(MemoryTypeEnum.Double));
            Assert.Equal("%KD1", rows[1].Address);
            // 0x000186A0 is 100000, which needs two words; ApplyAll later stores the low word
            // 0x86A0 in word 0.
            rows[0].HexaValue = "000186A0";
            Assert.Equal(100000, rows[0].DecimalValue);
            // Row 3 is the second half of a pair, so editing it alone is refused.
            rows[3].DecimalValue = 1;
            Assert.NotNull(rows[3].Error);
            workspace.SelectMemoryTypeCommandExecute(MemoryTypeEnum.Real);
            // 1.5f as an IEEE single is 0x3FC00000, so its high half, 0x3FC0, lands in word 3 and
            // its low half, 0, in word 2.
            rows[2].FloatValue = 1.5f;
            Assert.Equal("%KF1", rows[1].Address);
            Assert.Null(rows[3].FloatValue);
            // ApplyAll writes every row to the project and clears every Dirty flag, and the view
            // then goes back to single words.
            workspace.ApplyAllCommandExecute(ProgramTreeItemType.ConstantBitByte);
            workspace.SelectMemoryTypeCommandExecute(MemoryTypeEnum.Word);

            Assert.Equal(new short[] { unchecked((short)0x86A0), 1, 0, 0x3FC0 }, SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.ConstantWords.Select(w => w.Value));
            Assert.False(workspace.AllDataObjectsVm.Any(r => r.Dirty));
            Assert.Equal("%KW1", ((WordObjectViewModel)workspace.AllDataObjectsVm[1]).Address);
        }
    }
}
