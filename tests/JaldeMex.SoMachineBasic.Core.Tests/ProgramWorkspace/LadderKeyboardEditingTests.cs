/*
 * Exercises keyboard-style ladder editing through an IlLadderController built over a fresh free
 * POU: moving and extending the cell selection, floating elements that follow the arrows, the tool
 * reset after a placement, undo of a placement, branch mode, row and column insertion and
 * deletion, rung commands, and shortcut matching. Each test gets its controller from NewPou, which
 * resets the process-wide context and editor settings before building rungs. Place drives the
 * editor's own sequence of selecting a cell, adding a floating element, selecting it and dropping
 * it. Every controller records into the one UndoRedoService of the test instance, which is what
 * Undo reverts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using Xunit;

namespace JaldeMex.Automation.SoMachineBasic.Tests.ProgramWorkspace
{
    public class LadderKeyboardEditingTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so this undo history never carries
        /// over between tests.
        /// </summary>
        private readonly UndoRedoService _undoRedo = new UndoRedoService();

        /// <summary>
        /// Builds `rungs` empty rungs named R0, R1 and so on, and selects the first one, so one
        /// rung is the default.
        /// </summary>
        private IlLadderController NewPou(int rungs = 1)
        {
            // The context and the settings store are shared by the whole process, so they are
            // reset here before each controller. Eleven columns run from index 0 to 10, which is
            // where the floating test expects a new coil to land.
            SoMachineBasicContext.Instance.CurrentProject = new SoMachineBasicProject();
            // Editing starts disconnected; the rung test switches this on only to see deletion
            // refused, then switches it back.
            SoMachineBasicContext.Instance.ApplicationContext.IsConnected = false;
            SystemSettingsStore.Current.LadderEditor.ColumnCount = 11;
            var pou = new FreePou();
            for (var i = 0; i < rungs; i++)
            {
                pou.RungEntities.Add(new RungEntity { Name = "R" + i });
            }

            var controller = new IlLadderController(pou) { UndoRedo = _undoRedo };
            controller.SelectedRung = controller.Rungs[0];
            return controller;
        }

        /// <summary>
        /// The element is added at the selected cell, so the cell has to be selected first. It is
        /// then selected itself and dropped by SwitchFloatingState(true). A drop on a used cell
        /// sets LastError and discards the element, as the floating test shows.
        /// </summary>
        private static void Place(IlLadderController pou, ProgramElementTypes type, int row, int column)
        {
            var rung = pou.SelectedRung;
            pou.UpdateLadderSelection(rung.GetCell(row, column), true);
            pou.UpdateLadderSelection(rung.AddNewElement(type, Connections.Left, false), true);
            pou.SwitchFloatingState(true);
        }

        [Fact]
        public void Arrow_keys_move_the_selected_cell_and_shift_and_ctrl_extend_the_selection()
        {
            var pou = NewPou();
            var rung = pou.SelectedRung;
            Place(pou, ProgramElementTypes.NormalContact, 0, 0);
            Place(pou, ProgramElementTypes.NormallyClosedContact, 0, 1);
            // With the contact at (0,0) selected, Right moves the single selection to the normally
            // closed contact at (0,1). Down then reaches (1,1), an empty cell.
            pou.UpdateLadderSelection(rung.LadderElements.GetItemFromCell(0, 0), true);
            pou.UpdateLadderSelection(DrawingDirection.Right);
            Assert.Equal(ProgramElementTypes.NormallyClosedContact, rung.SelectedElements.Single().ElementType);
            pou.UpdateLadderSelection(DrawingDirection.Down);
            Assert.True(rung.SelectedElements.Single().IsEmpty);

            pou.UpdateLadderSelection(rung.LadderElements.GetItemFromCell(0, 0), true);
            // With extended selection on, each arrow adds the cell it reaches instead of moving
            // the selection. The start and one cell per arrow give three cells, where a rectangle
            // would give four.
            pou.ActivateLadderExtendedSelection();
            pou.UpdateLadderSelection(DrawingDirection.Right);
            pou.UpdateLadderSelection(DrawingDirection.Down);
            Assert.Equal(3, rung.SelectedElements.Count());
            // Turned off again so the clicks that follow start a fresh single selection.
            pou.DesactivateLadderExtendedSelection();

            pou.UpdateLadderSelection(rung.LadderElements.GetItemFromCell(0, 0), true);
            // Multi-selection is the Ctrl case: a click with false adds a cell to the selection,
            // and a second click on the same cell drops it again.
            pou.ActivateLadderMultiSelection();
            pou.UpdateLadderSelection(rung.LadderElements.GetItemFromCell(0, 1), false);
            Assert.Equal(2, rung.SelectedElements.Count(e => e.IsSelected));
            pou.UpdateLadderSelection(rung.LadderElements.GetItemFromCell(0, 1), false);
            Assert.Single(rung.SelectedElements);
            pou.UnselectAllLadderItems();
            // Removing empty cells clears cells such as the empty (1,1) that Down selected, so
            // only the two placed contacts remain.
            rung.RemoveEmptyCells(null);
            Assert.Equal(2, rung.LadderElements.Count);
        }

        [Fact]
        public void A_floating_element_follows_the_arrows_is_placed_on_enter_and_goes_on_escape()
        {
            var pou = NewPou();
            var rung = pou.SelectedRung;
            Place(pou, ProgramElementTypes.NormalContact, 0, 0);

            pou.UpdateLadderSelection(rung.GetCell(0, 0), true);
            // The new element floats over the occupied (0,0) and is not yet in the rung's
            // entities; it reaches them only when dropped.
            var floating = rung.AddNewElement(ProgramElementTypes.NormallyClosedContact, Connections.Left, false);
            Assert.True(floating.IsFloating);
            Assert.DoesNotContain(rung.Entity.LadderEntities, e => e.ElementType == ProgramElementTypes.NormallyClosedContact);
            pou.UpdateLadderSelection(floating, true);
            // The drop onto the used cell fails: LastError is set and the floating element leaves
            // the view.
            pou.SwitchFloatingState(true);
            Assert.Equal("The cell is already used.", rung.LastError);
            Assert.DoesNotContain(floating, rung.LadderElements);

            floating = rung.AddNewElement(ProgramElementTypes.NormallyClosedContact, Connections.Left, false);
            // The next floating element starts at column 0. Right carries it to the free column 1,
            // so the drop succeeds and the rung has two entities.
            pou.UpdateLadderSelection(DrawingDirection.Right);
            pou.SwitchFloatingState(true);
            Assert.False(floating.IsFloating);
            Assert.Equal(1, rung.LadderElements.GetItemFromCell(0, 1).Column);
            Assert.Equal(2, rung.Entity.LadderEntities.Count);

            // A coil goes to the last of the 11 columns, index 10, rather than to the selected
            // cell.
            floating = rung.AddNewElement(ProgramElementTypes.Coil, Connections.Left, false);
            Assert.Equal(10, floating.Column);
            // Discarding temporary items removes the floating coil, as Escape does.
            rung.ResetTemporaryItems(false);
            Assert.DoesNotContain(floating, rung.LadderElements);

            pou.UpdateLadderSelection(rung.LadderElements.GetItemFromCell(0, 1), true);
            // SwitchFloatingState(false) lifts a placed element back into the floating state, so
            // Down moves it to row 1. RestoreBackupPosition then returns it to row 0, where it was
            // lifted from.
            pou.SwitchFloatingState(false);
            pou.UpdateLadderSelection(DrawingDirection.Down);
            Assert.Equal(1, rung.LadderElements.GetItemFromCell(1, 1).Row);
            rung.RestoreBackupPosition(rung.LadderElements.GetItemFromCell(1, 1));
            Assert.Equal(0, rung.SelectedElements.Single().Row);
        }

        [Fact]
        public void The_pointer_is_the_tool_again_once_an_element_is_placed_unless_the_settings_keep_the_tool()
        {
            var pou = NewPou();
            pou.SelectedTool = ProgramElementTypes.NormallyOpenContact;
            Place(pou, ProgramElementTypes.NormalContact, 0, 0);
            // After a placement the tool falls back to None, the pointer.
            Assert.Equal(ProgramElementTypes.None, pou.SelectedTool);

            // KeepSelectedTool is put back to false straight after, because the store is shared
            // and NewPou resets only the column count. The second entity shows that this placement
            // also took.
            SystemSettingsStore.Current.LadderEditor.KeepSelectedTool = true;
            pou.SelectedTool = ProgramElementTypes.SetCoil;
            Place(pou, ProgramElementTypes.SetCoil, 0, 0);
            SystemSettingsStore.Current.LadderEditor.KeepSelectedTool = false;
            Assert.Equal(ProgramElementTypes.SetCoil, pou.SelectedTool);
            Assert.Equal(2, pou.SelectedRung.Entity.LadderEntities.Count);
        }

        [Fact]
        public void A_placement_from_the_keyboard_is_one_undo_step_giving_back_the_ladder_and_its_il()
        {
            var pou = NewPou();
            var rung = pou.SelectedRung;
            Place(pou, ProgramElementTypes.NormalContact, 0, 0);
            var il = rung.Entity.IlCode;
            // Both lookups give the selected rung, so the change record reads and writes the same
            // rung before and after the placement.
            var changes = new RungControllerChanges(id => pou.SelectedRung, () => pou.SelectedRung);
            pou.UpdateLadderSelection(rung.GetCell(0, 1), true);
            pou.UpdateLadderSelection(rung.AddNewElement(ProgramElementTypes.NormallyClosedContact, Connections.Left, false), true);

            // Begin comes before the branch validation and the drop, and End after them, so the
            // whole keyboard placement is recorded as one undo step.
            changes.BeginAddingLadderElements();
            rung.ValidateBranchingItem();
            pou.SwitchFloatingState(true);
            changes.EndAddingLadderElements(rung.Entity.Id, new List<LadderElementViewModel>(), new List<LadderElementViewModel>());
            Assert.Equal(2, rung.Entity.LadderEntities.Count);

            // The first Undo takes back only the keyboard placement, leaving the first contact and
            // the IL captured after it. The second Undo reaches past the first placement to an
            // empty rung.
            _undoRedo.Undo();
            Assert.Single(rung.Entity.LadderEntities);
            Assert.Equal(il, rung.Entity.IlCode);
            _undoRedo.Undo();
            Assert.Empty(rung.Entity.LadderEntities);
        }

        [Fact]
        public void Branch_mode_joins_a_new_element_to_the_row_above()
        {
            var pou = NewPou();
            var rung = pou.SelectedRung;
            Place(pou, ProgramElementTypes.NormalContact, 0, 0);
            Place(pou, ProgramElementTypes.NormalContact, 0, 1);
            // Branch mode turns IsBranchingEnabled on, and its value is passed to AddNewElement
            // together with Left | Up connections.
            pou.IsBranchMode = true;
            Assert.True(pou.IsBranchingEnabled());
            pou.UpdateLadderSelection(rung.GetCell(1, 1), true);
            var floating = rung.AddNewElement(ProgramElementTypes.NormallyClosedContact, Connections.Left | Connections.Up, pou.IsBranchingEnabled());
            // UpdateBranch previews the branch: the empty cell at (1,0) gets an Up connection.
            rung.UpdateBranch(floating);
            Assert.Equal(Connections.Up, rung.LadderElements.Single(e => e.IsEmpty && e.Column == 0 && e.Row == 1).Connections);
            // After validation and the drop, both row-0 contacts carry a Down connection, joining
            // row 1 to them at columns 0 and 1. Masking with Vertical ignores their horizontal
            // links.
            rung.ValidateBranchingItem();
            pou.SwitchFloatingState(true);
            Assert.Equal(Connections.Down, rung.Entity.LadderEntities.Single(e => e.Row == 0 && e.Column == 0).Connections & Connections.Vertical);
            Assert.Equal(Connections.Down, rung.Entity.LadderEntities.Single(e => e.Row == 0 && e.Column == 1).Connections & Connections.Vertical);
            pou.IsBranchMode = false;
            Assert.False(pou.IsBranchingEnabled());
        }

        [Fact]
        public void Rows_and_columns_are_inserted_and_deleted_at_the_selected_cell()
        {
            var pou = NewPou();
            var rung = pou.SelectedRung;
            Place(pou, ProgramElementTypes.NormalContact, 0, 0);
            Place(pou, ProgramElementTypes.NormalContact, 1, 0);
            // A Down connection from (0,0) links the two contacts vertically, which the row
            // insertion below must keep.
            rung.DrawConnection(0, 0, DrawingDirection.Down);

            pou.UpdateLadderSelection(rung.LadderElements.GetItemFromCell(1, 0), true);
            Assert.True(pou.InsertLadderLineCommandCanExecute());
            // Inserting a line at row 1 pushes the lower contact to row 2. The new row 1 gets a
            // Vertical connection, so the link still spans the gap.
            pou.InsertLadderLineCommandExecute();
            Assert.Equal(2, rung.Entity.LadderEntities.Single(e => e.ElementType == ProgramElementTypes.NormalContact && e.Row > 0).Row);
            Assert.Equal(Connections.Vertical, rung.Entity.LadderEntities.Single(e => e.Row == 1).Connections);

            pou.UpdateLadderSelection(rung.GetCell(1, 0), true);
            Assert.True(pou.DeleteLadderLineCommandCanExecute());
            // Deleting the inserted row at (1,0) brings the contact back to row 1.
            pou.DeleteLadderLineCommandExecute();
            Assert.Equal(1, rung.Entity.LadderEntities.Single(e => e.ElementType == ProgramElementTypes.NormalContact && e.Row > 0).Row);

            pou.UpdateLadderSelection(rung.LadderElements.GetItemFromCell(0, 0), true);
            // Inserting a column at (0,0) shifts the contact to column 1 and fills (0,0) with a
            // horizontal link.
            pou.InsertLadderColumnCommandExecute();
            Assert.Equal(1, rung.Entity.LadderEntities.First(e => e.ElementType == ProgramElementTypes.NormalContact).Column);
            Assert.Equal(ProgramElementTypes.HorizontalLink, rung.LadderElements.GetItemFromCell(0, 0).ElementType);

            pou.UpdateLadderSelection(rung.LadderElements.GetItemFromCell(0, 1), true);
            // A column cannot be deleted at (0,1), which holds the contact. It can be deleted at
            // (0,0), which holds only the link, and that returns the contact to column 0.
            Assert.False(pou.DeleteLadderColumnCommandCanExecute());
            pou.UpdateLadderSelection(rung.LadderElements.GetItemFromCell(0, 0), true);
            Assert.True(pou.DeleteLadderColumnCommandCanExecute());
            pou.DeleteLadderColumnCommandExecute();
            Assert.Equal(0, rung.Entity.LadderEntities.First(e => e.ElementType == ProgramElementTypes.NormalContact).Column);
        }

        [Fact]
        public void Rungs_are_inserted_deleted_copied_and_pasted_with_undo()
        {
            var pou = NewPou(2);
            pou.SelectedRung = pou.Rungs[1];
            // The new blank rung goes in at the selected index 1, takes that RungIndex and becomes
            // selected, pushing R1 down.
            pou.InsertRungCommandExecute();
            Assert.Equal(3, pou.Rungs.Count);
            Assert.Equal(1, pou.SelectedRung.Entity.RungIndex);

            pou.SelectedRung = pou.Rungs[0];
            Assert.Equal(CopyType.Rung, pou.GetHighestCopyType);
            pou.Copy();
            Assert.Equal(CopyType.Rung, pou.GetHighestPasteType);
            // With a rung selected, both the copy and the paste types are Rung. A paste index of
            // -1 appends the copy of R0 after the last rung.
            pou.PasteRungsCommandExecute(-1);
            Assert.Equal(new[] { "R0", string.Empty, "R1", "R0" }, pou.Rungs.Select(r => r.Entity.Name));

            pou.SelectedRung = pou.Rungs[2];
            // Deleting the rung at index 2, R1, moves the selection to the rung that follows it,
            // the pasted R0. Undo puts R1 back at index 2.
            pou.DeleteSelectedRungCommandExecute();
            Assert.Equal(3, pou.Rungs.Count);
            Assert.Equal("R0", pou.SelectedRung.Entity.Name);
            _undoRedo.Undo();
            Assert.Equal("R1", pou.Rungs[2].Entity.Name);

            // While connected, rung deletion is refused. The flag is reset at once because the
            // context is shared.
            SoMachineBasicContext.Instance.ApplicationContext.IsConnected = true;
            Assert.False(pou.DeleteSelectedRungCommandCanExecute());
            SoMachineBasicContext.Instance.ApplicationContext.IsConnected = false;
        }

        [Fact]
        public void A_function_key_runs_its_own_shortcut_and_a_typed_character_its_own()
        {
            // As the editor's loop: the first shortcut (action, key, character) whose character is typed or whose key is pressed.
            var set = new[] { Tuple.Create(LadderAction.NormallyOpenContact, "F2", string.Empty), Tuple.Create(LadderAction.Coil, "F5", string.Empty), Tuple.Create(LadderAction.NormallyClosedContact, "Oem2", "/") };
            // First stops at the earliest entry whose character is typed or whose key is pressed.
            // F5 with nothing typed returns Coil, not the first entry, so an empty typed text does
            // not match an entry's empty character. The "/" typed on key D7 matches by character,
            // even though that entry's key is Oem2.
            Func<string, string, LadderAction> run = (key, typed) => set.First(s => LadderShortcutMatch.IsCharacterTyped(typed, s.Item3) || s.Item2 == key).Item1;
            Assert.Equal(LadderAction.Coil, run("F5", string.Empty));
            Assert.Equal(LadderAction.NormallyClosedContact, run("D7", "/"));
        }
    }
}
