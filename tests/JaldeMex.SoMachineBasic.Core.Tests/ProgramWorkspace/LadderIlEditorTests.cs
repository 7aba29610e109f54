/*
 * Tests the rung editor for ladder and instruction list: placing elements on an 11-column grid,
 * drawing and erasing links, generating IL from ladder, rebuilding ladder from IL, parsing and
 * checking IL lines and operands, copy and paste, and undo. Each test gets its rung from NewRung,
 * a rung controller over a new free POU with one empty rung, tied to the class's undo service.
 * Several tests convert a rung to IL and back and compare the text or the element layout,
 * expecting nothing to change where a ladder form exists.
 */
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.ProgramWorkspace
{
    public class LadderIlEditorTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts with its own undo
        /// history.
        /// </summary>
        private readonly UndoRedoService _undoRedo = new UndoRedoService();

        /// <summary>
        /// Sets the global ladder column count to 11 before building, so the last column index is
        /// 10, where coils land in these tests. It then wraps a free POU holding one empty rung in
        /// a controller and returns its only rung.
        /// </summary>
        private RungController NewRung()
        {
            SystemSettingsStore.Current.LadderEditor.ColumnCount = 11;
            var pou = new FreePou();
            pou.RungEntities.Add(new RungEntity());
            return new IlLadderController(pou) { UndoRedo = _undoRedo }.Rungs[0];
        }

        /// <summary>
        /// Rows and columns are zero-based.
        /// </summary>
        private static LadderCell Cell(int row, int column) { return new LadderCell { Row = row, Column = column }; }

        [Fact]
        public void Elements_are_placed_in_free_cells_and_coils_in_the_last_column()
        {
            var rung = NewRung();
            Assert.NotNull(rung.AddNewElement(ProgramElementTypes.NormalContact, Cell(0, 0)));
            // A coil dropped at column 3 is moved to column 10, the last of 11.
            Assert.Equal(10, rung.AddNewElement(ProgramElementTypes.Coil, Cell(0, 3)).Column);
            // Placements refused with null: an occupied cell, a contact in the coil column, a
            // timer at column 9 beside it, and the eraser. Only the first two elements remain.
            Assert.Null(rung.AddNewElement(ProgramElementTypes.NormalContact, Cell(0, 0)));
            Assert.Null(rung.AddNewElement(ProgramElementTypes.NormalContact, Cell(1, 10)));
            Assert.Null(rung.AddNewElement(ProgramElementTypes.Timer, Cell(1, 9)));
            Assert.Null(rung.AddNewElement(ProgramElementTypes.Eraser, Cell(2, 0)));
            Assert.Equal(2, rung.LadderElements.Count);
            // Each pass draws rightward from column - 1, joining columns 0 through 10 on row 0;
            // the rung status is still expected to be an error.
            for (var column = 1; column <= 10; column++)
            {
                rung.DrawConnection(0, column - 1, DrawingDirection.Right);
            }

            Assert.Equal(MessageLevel.Error, rung.RungStatus);
        }

        [Fact]
        public void Vertical_links_join_two_cells_and_not_on_the_last_column()
        {
            var rung = NewRung();
            rung.AddNewElement(ProgramElementTypes.NormalContact, Cell(0, 0));
            // Drawing down from (0,0) sets Down among that cell's vertical connections and creates
            // a link item at (1,0) holding only Up.
            Assert.True(rung.DrawConnection(0, 0, DrawingDirection.Down));
            Assert.Equal(Connections.Down, rung.LadderElements.GetItemFromCell(0, 0).Connections & Connections.Vertical);
            Assert.Equal(Connections.Up, rung.LadderElements.GetItemFromCell(1, 0).Connections);
            // No vertical link is allowed in column 10.
            Assert.False(rung.DrawConnection(0, 10, DrawingDirection.Down));
            // Erasing that Up link leaves (1,0) with nothing, so its item is removed.
            Assert.True(rung.EraseConnection(1, 0, DrawingDirection.Up));
            Assert.Null(rung.LadderElements.GetItemFromCell(1, 0));
        }

        [Fact]
        public void Ladder_is_written_as_instruction_list()
        {
            var rung = NewRung();
            rung.AddNewElement(ProgramElementTypes.NormalContact, Cell(0, 0)).Address = "%I0.0";
            // A normally closed contact becomes ANDN.
            rung.AddNewElement(ProgramElementTypes.NormallyClosedContact, Cell(0, 1)).Address = "%I0.1";
            rung.AddNewElement(ProgramElementTypes.NormalContact, Cell(1, 0)).Address = "%M0";
            rung.AddNewElement(ProgramElementTypes.HorizontalLink, Cell(1, 1));
            // The down link from (0,1) joins row 1's %M0 branch into row 0 after the closed
            // contact, so %M0 is ORed with the series before it: LD %I0.0, ANDN %I0.1, OR %M0.
            rung.DrawConnection(0, 1, DrawingDirection.Down);
            // Links run from column 1 to the coil column; the coil below is asked for at column 0
            // but lands in column 10.
            for (var column = 2; column <= 10; column++)
            {
                rung.DrawConnection(0, column - 1, DrawingDirection.Right);
            }

            rung.AddNewElement(ProgramElementTypes.Coil, Cell(0, 0)).Address = "%Q0.0";
            Assert.Equal("LD %I0.0\nANDN %I0.1\nOR %M0\nST %Q0.0", rung.Entity.IlCode);
        }

        [Fact]
        public void A_branch_drawn_cell_by_cell_is_written_with_its_or()
        {
            var rung = NewRung();
            rung.AddNewElement(ProgramElementTypes.NormalContact, Cell(0, 0)).Address = "%I0.0";
            rung.AddNewElement(ProgramElementTypes.NormalContact, Cell(0, 1)).Address = "%I0.1";
            rung.AddNewElement(ProgramElementTypes.Coil, Cell(0, 0)).Address = "%Q0.0";
            for (var column = 2; column <= 10; column++)
            {
                rung.DrawConnection(0, column - 1, DrawingDirection.Right);
            }

            rung.AddNewElement(ProgramElementTypes.NormalContact, Cell(1, 0)).Address = "%I0.2";
            // The branch is drawn after the coil: right from %I0.2, then up from (1,1). That
            // leaves the cell with up, left and right links and yields OR %I0.2.
            rung.DrawConnection(1, 0, DrawingDirection.Right);
            rung.DrawConnection(1, 1, DrawingDirection.Up);
            Assert.Equal(Connections.UpLeftRight, rung.LadderElements.GetItemFromCell(1, 1).Connections);
            Assert.Equal("LD %I0.0\nAND %I0.1\nOR %I0.2\nST %Q0.0", rung.Entity.IlCode);
        }

        [Fact]
        public void Function_block_input_is_written_in_its_block_and_its_output_read_after()
        {
            var rung = NewRung();
            rung.AddNewElement(ProgramElementTypes.NormalContact, Cell(0, 0)).Address = "%I0.0";
            var timer = rung.AddNewElement(ProgramElementTypes.Timer, Cell(0, 1));
            timer.Address = "%I0.1";
            // An input address is refused for a timer and reported in AddressError; %TM0 is
            // accepted.
            Assert.NotNull(timer.AddressError);
            timer.Address = "%TM0";
            rung.AddNewElement(ProgramElementTypes.Coil, Cell(0, 0)).Address = "%Q0.0";
            // The timer spans columns 1 and 2, so links start from column 2.
            for (var column = 3; column <= 10; column++)
            {
                rung.DrawConnection(0, column - 1, DrawingDirection.Right);
            }

            // The block input is loaded inside BLK ... END_BLK, and its Q output is read
            // afterwards as %TM0.Q.
            Assert.Equal("BLK %TM0\nLD %I0.0\nIN\nEND_BLK\nLD %TM0.Q\nST %Q0.0", rung.Entity.IlCode);
            Assert.Equal(new[] { "IN" }, ((LadderFunctionBlockViewModel)timer).Inputs);
            Assert.Equal(new[] { "Q" }, ((LadderFunctionBlockViewModel)timer).Outputs);
            Assert.Equal("%TM0", ((LadderFunctionBlockViewModel)timer).BaseObject.Address);
        }

        [Fact]
        public void Function_block_section_is_drawn_and_converts_back_to_the_same_list()
        {
            var rung = NewRung();
            // The rung is switched to IL first so lines can be added; -1 appends each line at the
            // end.
            rung.Convert(LanguageType.Il);
            var il = new[] { "BLK %TM1", "LD %I0.0", "IN", "END_BLK", "LD %TM1.Q", "AND %M0", "ST %Q0.0" };
            foreach (var line in il)
            {
                rung.InsertNewLine(-1, line);
            }

            Assert.True(rung.Convert(LanguageType.Ladder));
            var timer = rung.LadderElements.Single(e => e.ElementType == ProgramElementTypes.Timer);
            // The timer sits at row 0, column 1, two columns wide and three rows tall, and the
            // contact read after it sits at (0,3).
            Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { timer.Row, timer.Column, timer.Width, timer.Height });
            Assert.Equal("%M0", rung.LadderElements.GetItemFromCell(0, 3).Address);
            // The sorted element descriptions are kept so a further IL-and-back round trip can be
            // checked for the same lines and the same cells.
            var cells = rung.LadderElements.Select(e => e.ElementType + " " + e.Row + " " + e.Column + " " + e.Address).OrderBy(c => c).ToList();
            Assert.True(rung.Convert(LanguageType.Il) && rung.Convert(LanguageType.Ladder));
            Assert.Equal(il, rung.Entity.IlCode.Split('\n'));
            Assert.Equal(cells, rung.LadderElements.Select(e => e.ElementType + " " + e.Row + " " + e.Column + " " + e.Address).OrderBy(c => c));
            // Eight more AND contacts before IN make nine contacts ahead of the two-column block,
            // pushing it into the last column, so no ladder form is returned.
            Assert.Null(LadderIlConverter.ToLadder(il.Take(2).Concat(Enumerable.Repeat("AND %I0.1", 8)).Concat(il.Skip(2)), 11));
        }

        [Fact]
        public void Instruction_list_with_parentheses_has_a_ladder_form()
        {
            var il = new List<string> { "LD %I0.0", "AND( %I0.1", "OR %I0.2", ")", "OR( %M1", "ANDN %M2", ")", "ST %Q0.0", "S %M3" };
            var ladder = LadderIlConverter.ToLadder(il, 11);
            // The AND( and OR( groups fit the grid, and the ST and S outputs both take column 10;
            // ToIl gives the same lines back.
            Assert.Equal(2, ladder.Count(e => e.Column == 10));
            Assert.Equal(il, LadderIlConverter.ToIl(ladder));
            // A jump has no ladder form, so null is returned.
            Assert.Null(LadderIlConverter.ToLadder(new[] { "LD %I0.0", "JMP %L1" }, 11));
        }

        [Fact]
        public void Instruction_lines_are_read_and_checked()
        {
            // Parse splits out the label, operator, operand and the text inside (* *).
            var line = IlLine.Parse("%L1: ANDN %I0.3 (* stop *)");
            Assert.Equal(new[] { "%L1", "ANDN", "%I0.3", "stop" }, new[] { line.Label, line.Operator, line.Operand, line.Comment });
            Assert.Null(line.Error);
            // Errors are set for an unknown operator, an LD with no operand and a store to an
            // input; a bracketed assignment parses without error.
            Assert.NotNull(IlLine.Parse("LOAD %I0.0").Error);
            Assert.NotNull(IlLine.Parse("LD").Error);
            Assert.NotNull(IlLine.Parse("ST %I0.0").Error);
            Assert.Null(IlLine.Parse("[%MW0 := %MW1 + 1]").Error);
        }

        [Fact]
        public void Invalid_operand_is_reported_and_not_kept()
        {
            var rung = NewRung();
            var coil = rung.AddNewElement(ProgramElementTypes.Coil, Cell(0, 0));
            // A coil given an input address drops it back to empty and sets LastError on the rung.
            coil.Address = "%I0.0";
            Assert.Equal(string.Empty, coil.Address);
            Assert.NotNull(rung.LastError);
            // A contact accepts an extracted bit of a word, while a jump refuses a memory bit.
            Assert.Null(OperandValidator.CheckLadderOperand(ProgramElementTypes.NormalContact, "%MW4:X3"));
            Assert.NotNull(OperandValidator.CheckLadderOperand(ProgramElementTypes.Jump, "%M1"));
        }

        [Fact]
        public void Blocks_take_their_expressions_and_keep_their_cells_through_the_instruction_list()
        {
            var rung = NewRung();
            var comparison = rung.AddNewElement(ProgramElementTypes.ComparisonBlock, Cell(0, 0));
            // An incomplete comparison is refused and leaves the address empty.
            comparison.Address = "%MW0 >";
            Assert.Equal(string.Empty, comparison.Address);
            comparison.Address = "%MW0 > 5";
            rung.AddNewElement(ProgramElementTypes.OperationBlock, Cell(0, 2)).Address = "%MW1 := %MW0 + 1";
            for (var column = 2; column <= 7; column++)
            {
                rung.DrawConnection(0, column - 1, DrawingDirection.Right);
            }

            // The comparison is loaded in brackets, and the operation block becomes its own
            // bracketed line.
            Assert.Equal("LD [%MW0 > 5]\n[%MW1 := %MW0 + 1]", rung.Entity.IlCode);
            var cells = rung.LadderElements.Select(e => e.ElementType + " " + e.Column + " " + e.Width + " " + e.Address).ToList();
            // Column, width and address of every element survive a round trip to IL and back.
            Assert.True(rung.Convert(LanguageType.Il) && rung.Convert(LanguageType.Ladder));
            Assert.Equal(cells.OrderBy(c => c), rung.LadderElements.Select(e => e.ElementType + " " + e.Column + " " + e.Width + " " + e.Address).OrderBy(c => c));
        }

        [Fact]
        public void Rung_switches_language_only_when_its_list_has_a_ladder_form()
        {
            var rung = NewRung();
            Assert.True(rung.Convert(LanguageType.Il));
            Assert.True(rung.InsertNewLine(-1, "LD %I0.0"));
            // The store to an input is refused with false, and the store to an output is accepted.
            Assert.False(rung.InsertNewLine(-1, "ST %I0.1"));
            Assert.True(rung.InsertNewLine(-1, "ST %Q0.1"));
            Assert.True(rung.Convert(LanguageType.Ladder));
            // Two addressed elements come back: the contact and the coil.
            Assert.Equal(2, rung.LadderElements.Count(e => e.Address.Length > 0));
            rung.Convert(LanguageType.Il);
            // A label line at the top leaves the list with no ladder form.
            rung.InsertNewLine(0, "%L2:");
            Assert.False(rung.CanConvertTo(LanguageType.Ladder));
        }

        [Fact]
        public void Ladder_losing_unjoined_elements_is_not_converted_to_il_and_the_reason_is_reported()
        {
            var rung = NewRung();
            rung.AddNewElement(ProgramElementTypes.NormalContact, Cell(0, 0)).Address = "%I0.0";
            rung.AddNewElement(ProgramElementTypes.Coil, Cell(0, 0)).Address = "%Q0.0";
            // With nothing joining them, the contact and coil would be lost, so conversion is
            // refused. LastError lists them at 1-based positions: (0,0) as row 1, column 1, and
            // the coil in column 10 as column 11.
            Assert.False(rung.Convert(LanguageType.Il));
            Assert.EndsWith(": %I0.0 at row 1, column 1; %Q0.0 at row 1, column 11.", rung.LastError);
            for (var column = 1; column <= 10; column++)
            {
                rung.DrawConnection(0, column - 1, DrawingDirection.Right);
            }

            // Once joined, the rung converts to two IL lines and back.
            Assert.True(rung.Convert(LanguageType.Il));
            Assert.Equal(new[] { "LD %I0.0", "ST %Q0.0" }, rung.InstructionLines.Select(l => l.Text));
            Assert.True(rung.Convert(LanguageType.Ladder));
        }

        [Fact]
        public void Ladder_elements_are_pasted_only_on_free_cells()
        {
            var rung = NewRung();
            rung.AddNewElement(ProgramElementTypes.NormalContact, Cell(0, 0)).Address = "%I0.0";
            rung.AddNewElement(ProgramElementTypes.Coil, Cell(0, 0)).Address = "%Q0.0";
            // Both elements are copied. Pasting at (0,1) is refused, since the pasted coil would
            // meet the existing one in column 10.
            Assert.True(rung.CopyLadderElements(rung.LadderElements.ToList()));
            Assert.False(rung.PasteLadderElements(Cell(0, 1)));
            // Pasting at (1,2) puts the contact at (1,2), while the coil keeps the last column,
            // landing at (1,10) rather than shifting by two.
            Assert.True(rung.PasteLadderElements(Cell(1, 2)));
            Assert.Equal("%I0.0", rung.LadderElements.GetItemFromCell(1, 2).Address);
            Assert.Equal("%Q0.0", rung.LadderElements.GetItemFromCell(1, 10).Address);
        }

        [Fact]
        public void Ladder_edits_are_undone_and_redone()
        {
            var rung = NewRung();
            rung.AddNewElement(ProgramElementTypes.NormalContact, Cell(0, 0)).Address = "%I0.0";
            // Adding and addressing are two undo steps: the first undo clears the address, and the
            // second removes the element from the entity.
            _undoRedo.Undo();
            Assert.Equal(string.Empty, rung.LadderElements.Single().Address);
            _undoRedo.Undo();
            Assert.Empty(rung.Entity.LadderEntities);
            _undoRedo.Redo();
            Assert.Single(rung.LadderElements);
            // A rung comment change is undone back to empty as well.
            rung.Comment = "start";
            _undoRedo.Undo();
            Assert.Equal(string.Empty, rung.Entity.Comment);
        }
    

        [Fact]
        public void Instruction_lines_are_cut_and_pasted_where_marked()
        {
            var rung = NewRung();
            rung.Convert(LanguageType.Il);
            foreach (var line in new[] { "LD %I0.0", "AND %I0.1", "ST %Q0.0", "ST %Q0.1" })
            {
                rung.InsertNewLine(-1, line);
            }

            // Index 1, AND %I0.1, is selected and cut, leaving three lines.
            rung.SelectIlLine(1, true);
            Assert.True(rung.CutInstructions());
            // Marking index 2, now ST %Q0.1, to insert below makes the paste land after it, at the
            // end.
            rung.InstructionLines[2].InsertBelow = true;
            Assert.True(rung.PasteInstructions());
            Assert.Equal("LD %I0.0\nST %Q0.0\nST %Q0.1\nAND %I0.1", rung.Entity.IlCode);
        }
    }
}
