/*
 * Tests instruction-list rung editing and related workspace behaviour through an
 * IlLadderController: line copy, cut, paste, delete and insert; moving between lines; checks on
 * typed lines, comments and labels; splitting a line on Return; the ladder column count with undo;
 * the debug message service; and the pending-change flags while connected. NewPou resets the
 * shared context and settings, registers the FreePou in a new project, builds a controller over it
 * and selects the first rung. IlRung builds a rung from newline-separated instruction text. Each
 * test leaves the connection flag false, because later tests read the same shared context.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.ProgramWorkspace
{
    public class RungWorkspaceTests
    {
        private readonly UndoRedoService _undoRedo = new UndoRedoService();

        private IlLadderController NewPou(params RungEntity[] rungs)
        {
            var project = new SoMachineBasicProject();
            SoMachineBasicContext.Instance.CurrentProject = project;
            SoMachineBasicContext.Instance.ApplicationContext.IsConnected = false;
            SystemSettingsStore.Current.LadderEditor.ColumnCount = 11;
            var pou = new FreePou();
            foreach (var rung in rungs)
            {
                pou.RungEntities.Add(rung);
            }

            // The POU is registered in the project's free POUs, so project-wide checks such as
            // CheckProgram see its rungs.
            project.SoftwareConfiguration.FreePous.Add(pou);
            var controller = new IlLadderController(pou) { UndoRedo = _undoRedo };
            controller.SelectedRung = controller.Rungs[0];
            return controller;
        }

        private static RungEntity IlRung(string code)
        {
            return new RungEntity { Language = LanguageType.Il, IlCode = code };
        }

        [Fact]
        public void Il_line_commands_copy_cut_paste_delete_and_open_lines()
        {
            var rung = NewPou(IlRung("LD %I0.0\nST %Q0.0\nLD %I0.1\nST %Q0.1")).SelectedRung;
            // Copy is not offered until a line is selected.
            Assert.False(rung.CopyCommand.CanExecute(null));
            rung.SelectIlLine(0, true);
            rung.CopyCommand.Execute(null);
            rung.UnSelectAllInstructionsLines();
            // Marking the last line (index 3) InsertBelow makes the paste land after it, at index
            // 4.
            rung.InstructionLines[3].InsertBelow = true;
            Assert.True(rung.PasteCommand.CanExecute(null));
            rung.PasteCommand.Execute(null);
            Assert.Equal("LD %I0.0", rung.InstructionLines[4].Text);

            rung.SelectIlLine(1, true);
            rung.SelectIlLine(2, true);
            rung.CutCommand.Execute(null);
            Assert.Equal(new[] { "LD %I0.0", "ST %Q0.1", "LD %I0.0" }, rung.InstructionLines.Select(l => l.Text));

            rung.SelectIlLine(2, true);
            rung.DeleteInstructionsCommand.Execute(null);
            Assert.Equal(2, rung.InstructionLines.Count);

            rung.SelectIlLine(0, true);
            rung.InsertNewLineCommand.Execute(null);
            Assert.True(rung.InstructionLines[1].IsEditing);
            Assert.Equal(string.Empty, rung.InstructionLines[1].Text);
            Assert.False(rung.CutCommand.CanExecute(null));

            SoMachineBasicContext.Instance.ApplicationContext.IsConnected = true;
            // While connected, no new line can be opened.
            Assert.False(rung.InsertNewLineCommand.CanExecute(null));
            SoMachineBasicContext.Instance.ApplicationContext.IsConnected = false;
        }

        [Fact]
        public void Il_lines_are_numbered_from_0_so_the_down_arrow_reaches_the_last_line()
        {
            var pou = NewPou(IlRung("LD %I0.0\nAND %I0.1\nST %Q0.0"));
            var rung = pou.SelectedRung;
            var line = rung.InstructionLines[1];
            rung.SelectIlLine(line.SerialNumber, true);
            line.IsEditing = true;
            Assert.True(line.SerialNumber < rung.InstructionLines.Count - 1);
            pou.ChangeLine(line.SerialNumber, line.SerialNumber + 1);
            Assert.True(rung.InstructionLines[2].IsEditing);
            Assert.Contains(rung.InstructionLines[2], rung.SelectedInstructions);
        }

        [Fact]
        public void Typed_il_line_is_kept_with_its_comment_or_refused()
        {
            var rung = NewPou(IlRung(string.Empty)).SelectedRung;
            rung.InsertNewLineCommand.Execute(null);
            rung.InstructionLines[0].SourceIL = "LD %I0.0";
            // The comment passed to SetInstructionLine stays attached to the line through the
            // later edits of its instruction.
            rung.SetInstructionLine(0, "LD %I0.0 (* start *)");

            // This instruction is refused and LastError is set.
            rung.InstructionLines[0].SourceIL = "ST %I0.1";
            Assert.NotNull(rung.LastError);
            // The accepted LDN keeps the earlier comment in compact form: "(* start *)" is stored
            // as "(*start*)".
            rung.InstructionLines[0].SourceIL = "LDN %I0.1";
            Assert.Equal("LDN %I0.1 (*start*)", rung.Entity.IlCode);
        }

        [Fact]
        public void Return_keeps_the_text_typed_and_a_refused_new_line_leaves_no_blank_row()
        {
            var pou = NewPou(IlRung("LD %I0.2\nST %Q0.0"));
            var rung = pou.SelectedRung;
            pou.InsertNewLine(System.Tuple.Create(rung.InstructionLines[0], 6), "LD %M1");
            Assert.True(rung.Entity.IlCode == "LD %M1\nST %Q0.0" && rung.InstructionLines[1].IsEditing);
            // An unknown operator is refused, and LastError names it.
            pou.InsertNewLine(System.Tuple.Create(rung.InstructionLines[0], 7), "LDX %M1");
            Assert.Equal("Unknown operator LDX", rung.LastError);
            // A label written before an instruction is split onto its own line, "%L2:", ahead of
            // "LD %M1".
            pou.InsertNewLine(System.Tuple.Create(rung.InstructionLines[0], 4), "%L2: LD %M1");
            Assert.Equal("%L2:\nLD %M1\nST %Q0.0", rung.Entity.IlCode);

            rung.InsertNewLineCommand.Execute(null);
            // The %MQ2 line does not survive into the final list, and the line opened after it
            // holds the accepted text. So a refused new line is dropped rather than left as a
            // blank row.
            rung.InstructionLines[3].SourceIL = "LD %MQ2";
            rung.InsertNewLineCommand.Execute(null);
            rung.InstructionLines.Single(l => l.IsEditing).SourceIL = "LD %M20";
            Assert.Equal(new[] { "%L2:", "LD %M1", "ST %Q0.0", "LD %M20" }, rung.InstructionLines.Select(l => l.Text));
        }

        [Fact]
        public void A_line_typed_keeps_its_rung_selected_and_undeleted_and_a_comment_split_off_is_not_opened_again()
        {
            var pou = NewPou(IlRung(string.Empty));
            var rung = pou.SelectedRung;
            // With no rung selected, typing a new line selects the rung it belongs to. That rung
            // cannot be deleted while the line is open.
            pou.SelectedRung = null;
            rung.InsertNewLineCommand.Execute(null);
            Assert.Same(rung, pou.SelectedRung);
            Assert.False(pou.DeleteSelectedRungCommandCanExecute());

            // A comment typed after an instruction is split onto its own line. Neither line is
            // empty, and the rung can be deleted again.
            pou.InsertNewLine(System.Tuple.Create(rung.InstructionLines[0], 8), "ST %Q0.2 (*lamp*)");
            Assert.Equal(new[] { "ST %Q0.2", "(*lamp*)" }, rung.InstructionLines.Select(l => l.Text));
            Assert.DoesNotContain(rung.InstructionLines, l => l.InstText.Length == 0);
            Assert.True(pou.DeleteSelectedRungCommandCanExecute());
        }

        [Fact]
        public void Column_count_moves_the_outputs_and_is_reduced_only_when_every_rung_fits()
        {
            var pou = NewPou(new RungEntity());
            var rung = pou.SelectedRung;
            // The coil is asked for at column 1, but the undo checks find it at 10 with 11
            // columns. The connections drawn from columns 0 through 9 link the contact across to
            // it. The coil's entity is held so its column can be read after each change.
            rung.AddNewElement(ProgramElementTypes.NormalContact, new LadderCell { Row = 0, Column = 0 });
            var coil = rung.AddNewElement(ProgramElementTypes.Coil, new LadderCell { Row = 0, Column = 1 }).Entity;
            for (var column = 1; column <= 10; column++)
            {
                rung.DrawConnection(0, column - 1, DrawingDirection.Right);
            }

            var il = rung.Entity.IlCode;
            // One more column moves the coil to the new last index, 11, and the IL generated from
            // the ladder is unchanged.
            pou.IncreaseColumnCountExecute();
            Assert.Equal(12, pou.ColumnCount);
            Assert.Equal(11, coil.Column);
            Assert.Equal(il, string.Join("\n", LadderIlConverter.ToIl(rung.Entity.LadderEntities)));

            // Two reductions bring the count to 10 and the coil to index 9, still the last column,
            // again without changing the IL.
            Assert.True(pou.ReduceColumnCountExecute());
            Assert.True(pou.ReduceColumnCountExecute());
            Assert.Equal(10, pou.ColumnCount);
            Assert.Equal(9, coil.Column);
            Assert.Equal(il, string.Join("\n", LadderIlConverter.ToIl(rung.Entity.LadderEntities)));

            // Nine columns would put the coil at index 8, where this new contact sits, so the rung
            // no longer fits. The reduction is refused and the count stays 10.
            rung.AddNewElement(ProgramElementTypes.NormalContact, new LadderCell { Row = 1, Column = 8 });
            Assert.False(pou.ReduceColumnCountExecute());
            Assert.Equal(10, pou.ColumnCount);

            _undoRedo.Undo();
            _undoRedo.Undo();
            Assert.Equal(11, pou.ColumnCount);
            Assert.Equal(10, rung.Entity.LadderEntities.Single(e => e.ElementType == ProgramElementTypes.Coil).Column);
            // The shared settings store goes back to 11 columns for the tests that follow.
            SystemSettingsStore.Current.LadderEditor.ColumnCount = 11;
        }

        [Fact]
        public void Program_messages_tell_compile_validity_and_choose_a_rungs_message()
        {
            var pou = NewPou(IlRung("LD %I0.0\nST %Q0.0"));
            // The service is built with no arguments. Its validity flags change once a rung
            // holding the unknown FOO instruction is added to the POU.
            var service = new DebugMessageService();
            Assert.True(service.IsValidForCompilation);
            Assert.True(service.CanConvertAllRungsInIl);

            pou.Pou.RungEntities.Add(IlRung("LD %I0.0\nFOO %Q0.0"));
            Assert.False(service.IsValidForCompilation);
            Assert.False(service.CanConvertAllRungsInIl);

            service.CheckProgram(SoMachineBasicContext.Instance.CurrentProject);
            service.SelectMessageByRungController(pou.Rungs[1]);
            Assert.Equal(2, service.SelectedMessage.Line);
            service.SelectMessageByRungController(pou.Rungs[0]);
            Assert.Null(service.SelectedMessage);
        }

        [Fact]
        public void A_rung_edited_while_connected_has_pending_changes_until_the_connection_changes()
        {
            var rung = NewPou(IlRung("LD %I0.0\nST %Q0.0")).SelectedRung;
            rung.SetInstructionLine(0, "LD %I0.1");
            // Edits made while disconnected are not pending.
            Assert.False(rung.RungViewModel.HasPendingChanges);

            // While connected, an edit is pending. It counts as invalid only when the rung's code
            // fails, as the unknown FOO does.
            SoMachineBasicContext.Instance.ApplicationContext.IsConnected = true;
            rung.SetInstructionLine(0, "LD %I0.2");
            Assert.True(rung.RungViewModel.HasPendingChanges);
            Assert.False(rung.RungViewModel.HasInvalidChanges);
            rung.Entity.IlCode = "FOO %I0.2";
            Assert.True(rung.RungViewModel.HasInvalidChanges);

            // Changing the connection clears the pending state, and the shared flag is left false.
            SoMachineBasicContext.Instance.ApplicationContext.IsConnected = false;
            Assert.False(rung.RungViewModel.HasPendingChanges);
        }
    }
}
