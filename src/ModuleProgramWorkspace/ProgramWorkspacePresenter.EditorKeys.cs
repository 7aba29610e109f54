using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events;
using JetBrains.Annotations;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    /// <summary>
    /// This class is the main Presenter of module ProgramWorkspace
    /// </summary>
    public partial class ProgramWorkspacePresenter : ProgramWorkspaceController, ICopyService, IGrafcetPresenterManager
    {
        /// <summary>
        /// On the up or down event of a key
        /// </summary>
        /// <param name="e">The key event args</param>
        public void OnSelectedPouControllerEditorKeyUpOrDown([NotNull] ProgramKeyEventArgs e)
        {
            // Only IL/ladder POUs take these keys. A Grafcet POU, or no POU, leaves the event
            // untouched.
            IlLadderController ilLadderController = SelectedPouController as IlLadderController;
            if (ilLadderController == null)
            {
                return;
            }
            // Key down
            if (e.IsDown && e.Key == Key.R)
            {
                // Ctrl+R is checked before the edit guards below, so it depends only on the
                // command's own CanExecute. When the command refuses, the key goes on to the
                // checks below.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (ilLadderController.AddNewRungCommandCanExecute())
                    {
                        ilLadderController.AddNewRungCommandExecute();
                        e.Handled = true;
                        return;
                    }
                }
            }

            if (e.IsDown && e.Key == Key.I)
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (ilLadderController.InsertRungCommandCanExecute())
                    {
                        ilLadderController.InsertRungCommandExecute();
                        e.Handled = true;
                        return;
                    }
                }
            }          

            // Every other key needs a selected rung that can be edited, an editable program, the
            // pointer over the editor and no edition in progress. If any of these is missing, the
            // event is left unhandled.
            if (ilLadderController.SelectedRung == null || !ApplicationContext.CanEditProgram || !e.IsOverEditor || !ilLadderController.SelectedRung.CanEditRung || this._isInEdition)
            {
                return;
            }

            // Key down
            if (e.IsDown)
            {
                switch (e.Key)
                {
                    case Key.Delete:
                    case Key.Back:
                        if (e.IsOverEditor) // Avoid batch deleting on IL region
                        {
                            // With exactly one selected ladder cell that is empty, Delete or
                            // Backspace removes that row instead of deleting anything. The last
                            // argument is true for Delete and false for Backspace.
                            if (ilLadderController.SelectedRung != null && ilLadderController.SelectedRung.IsLadderSelected
                                && ilLadderController.SelectedRung.SelectedElements.Count() == 1 && ilLadderController.SelectedRung.SelectedElements.All(elem => elem.IsEmpty))
                            {
                                ilLadderController.SelectedRung.TryDeleteEmptyRow(ilLadderController.SelectedRung.SelectedElements.First().Row, ilLadderController.SelectedRung.SelectedElements.First().Column, e.Key == Key.Delete);
                                break;
                            }
                            // Otherwise the first thing that can be deleted goes, in this order:
                            // the selected ladder items, then the selected instructions (Delete
                            // only, not Backspace), then the selected rung.
                            if (ilLadderController.CanDeleteSelectedLadderItems())
                            {
                                    ilLadderController.DeleteSelectedLadderItemsExecute();
                            }
                            else if (ilLadderController.CanDeleteInstructions()  &&  e.Key == Key.Delete)
                            {
                                ilLadderController.DeleteInstructions();
                            }
                            // Delete a rung
                            else if (ilLadderController.DeleteSelectedRungCommandCanExecute())
                            {
                                ilLadderController.DeleteSelectedRungCommandExecute();
                            }
                        }

                        break;

                    // Ctrl+I: insert a rung
                    case Key.I:
                        if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                        {
                            if (ilLadderController.InsertRungCommandCanExecute())
                            {
                                ilLadderController.InsertRungCommandExecute();
                            }
                        }
                        break;
                }

                // Ladder
                if (ilLadderController.SelectedRung != null && ilLadderController.SelectedRung.IsLadderSelected)
                {
                    switch (e.Key)
                    {
                        // Escape : remove the last added branch
                        case Key.Escape:
                            ilLadderController.SelectedRung.RemoveBranch();

                            // result stays true unless a drawing with a drawing tool was under way
                            // and CancelDrawing reported that it cancelled it.
                            bool result = true;
                            if (ilLadderController.SelectedTool.IsDrawingTool() && ilLadderController.SelectedRung.AttachedView != null && ilLadderController.SelectedRung.AttachedView.IsDrawing)
                            {
                                result = !ilLadderController.SelectedRung.AttachedView.CancelDrawing();
                            }

                            // If a tool is selected and no drawing was just cancelled, Escape only
                            // drops the tool. Otherwise (no tool, or a drawing just cancelled),
                            // the floating elements go back to their backup positions and any drag
                            // in the view is dropped.
                            if (ilLadderController.SelectedTool != ProgramElementTypes.None && result)
                            {
                                ilLadderController.SelectedTool = ProgramElementTypes.None;
                            }
                            else
                            {
                                // The floating elements are taken as a list before any of them is
                                // restored.
                                foreach (LadderElementViewModel item in ilLadderController.SelectedRung.LadderElements.Where(le => le.IsFloating).ToList())
                                {
                                    ilLadderController.SelectedRung.RestoreBackupPosition(item);
                                }
                                if (ilLadderController.SelectedRung.AttachedView != null)
                                {
                                    ilLadderController.SelectedRung.AttachedView.CancelDragging();
                                }
                            }
                            e.Handled = true;
                            return;

                        // Validate adding element
                        case Key.Enter:
                            // Enter does nothing while the mouse cursor is overridden, and is then
                            // not marked handled.
                            if (Mouse.OverrideCursor == null)
                            {
                                // Every element's connections are stored as its initial state
                                // before the floating elements are validated.
                                foreach (LadderElementViewModel item in ilLadderController.SelectedRung.LadderElements)
                                {
                                    item.StoreInitialConnection();
                                }

                                // Check if the item is already validated
                                List<LadderElementViewModel> droppedElements =
                                    ilLadderController.SelectedRung.LadderElements.Where(
                                        elem => elem.IsFloating && elem.ElementType != ProgramElementTypes.None).ToList() ;

                                // It is an add when no floating element was validated before, and
                                // a move when any one was. Example: two floating elements, neither
                                // validated, make an add; with one validated it is a move. With no
                                // floating elements All is true, but neither record is opened.
                                bool wasAdding = droppedElements.All(elem => !elem.IsValidated);
                                // Read before validation, to choose the record for a dropped
                                // horizontal link below.
                                bool wasEditingHorizontalDrawing = ilLadderController.SelectedTool == ProgramElementTypes.HorizontalLinkGroup;

                                // Floating elements open an add or a move record. With none, every
                                // entity of the rung is copied into _cloneLadderEntities, to serve
                                // as the state before the next move.
                                if (droppedElements.Count > 0)
                                {
                                    if (wasAdding)
                                    {
                                        RungControllerChanges.BeginAddingLadderElements();
                                    }
                                    else
                                    {
                                        RungControllerChanges.BeginMovingLadderElements();
                                    }
                                }
                                else
                                {
                                    // Each copy keeps its entity's Id, so the copy can be matched
                                    // to the live entities when a move is recorded from it.
                                    _cloneLadderEntities = ilLadderController.SelectedRung.LadderElements.Select(ladderElement => new LadderEntity(ladderElement.Entity, ladderElement.Entity.Id)).ToList();
                                }

                                // The branch is validated unless a floating final element that is
                                // not a function block stops short of the last column. Example
                                // with ColumnCount 11: a coil at column 9 with width 1 ends at 10
                                // and blocks it; a coil at column 10 ends at 11 and does not.
                                if (!ilLadderController.SelectedRung.LadderElements.Any(elem => elem.IsFloating && elem.IsFinal && !elem.IsFunctionBlock && elem.Column + elem.Width != ilLadderController.ColumnCount))
                                {
                                    ilLadderController.SelectedRung.ValidateBranchingItem();
                                }

                                // From here on, the list built above still holds the elements that
                                // were floating.
                                ilLadderController.SwitchFloatingState(true);

                                // This is an adding operation
                                if (droppedElements.Count > 0)
                                {
                                    // Open branches, horizontal link groups and vertical links
                                    // skip this pass and stay in droppedElements as they are.
                                    List<LadderElementViewModel> newCreatedElements = new List<LadderElementViewModel>();
                                    // With each LadderElementViewModel which isn't inside DisplayedLadderItems is outside the drop area
                                    // Under the place where the item was dropped the item was already locked, so we reset its parameters
                                    foreach (LadderElementViewModel droppedElement in droppedElements.Where(elem => elem.ElementType != ProgramElementTypes.OpenBranch && elem.ElementType != ProgramElementTypes.HorizontalLinkGroup && elem.ElementType != ProgramElementTypes.VerticalLink).ToList())
                                    {
                                        // Check if the item is under another item
                                        LadderElementViewModel droppedElementUnderOtherElement = ilLadderController.SelectedRung.LadderElements.FirstOrDefault(elem => elem.Equals(droppedElement));
                                        // No element of the rung equals the dropped one, so it
                                        // returns to its backup cell. It is counted as newly
                                        // created only when that cell's row and column are both 0
                                        // or more. A dropped element still in the rung, sitting on
                                        // its backup cell, is removed from the list and is neither
                                        // added nor moved.
                                        if (droppedElementUnderOtherElement == null)
                                        {
                                            // Removing from droppedElements inside the loop is
                                            // allowed because the loop walks a ToList copy.
                                            droppedElements.Remove(droppedElement);
                                            droppedElement.Row = droppedElement.BackupPosition.Row;
                                            droppedElement.Column = droppedElement.BackupPosition.Column;

                                            if (droppedElement.Row >= 0 && droppedElement.Column >= 0)
                                            {
                                                newCreatedElements.Add(droppedElement);
                                            }
                                        }
                                        // This element is still in the selected rung it was a moving/adding operation
                                        else if (droppedElement.Column == droppedElement.BackupPosition.Column
                                                 && droppedElement.Row == droppedElement.BackupPosition.Row)
                                        {
                                            // Don't change anything, so don't insert/move it
                                            droppedElements.Remove(droppedElement);
                                        }
                                    }

                                    // With a selected element which is dropped
                                    if (wasAdding)
                                    {
                                        // The first remaining dropped element alone decides which
                                        // record is written.
                                        LadderElementViewModel firstOrDefault = droppedElements.FirstOrDefault();
                                        if ((firstOrDefault != null)
                                            && !ilLadderController.SelectedRung.LadderElements.Contains(firstOrDefault)
                                            && (firstOrDefault.ElementType == ProgramElementTypes.VerticalLink))
                                        {
                                            // A vertical link that is not among the rung's
                                            // elements is recorded as a drawn line. The before
                                            // state is the element on its cell without Up and the
                                            // element in the row above without Down; the after
                                            // state is their current connections. Example: a cell
                                            // element with Left and Up gives Left before and Left
                                            // and Up after.
                                            Dictionary<LadderEntity, Connections> before = new Dictionary<LadderEntity, Connections>();
                                            Dictionary<LadderEntity, Connections> after = new Dictionary<LadderEntity, Connections>();

                                            LadderElementViewModel droppedElementOnType = ilLadderController.SelectedRung.LadderElements.GetItemFromCell(firstOrDefault.Row, firstOrDefault.Column);
                                            LadderElementViewModel elementOnLine =
                                                ilLadderController.SelectedRung.LadderElements.GetItemFromCell(firstOrDefault.Row - 1, firstOrDefault.Column);

                                            if (droppedElementOnType != null)
                                            {
                                                before.Add(droppedElementOnType.Entity, (droppedElementOnType.Connections & ~Connections.Up));
                                                after.Add(droppedElementOnType.Entity, (droppedElementOnType.Connections));
                                            }
                                            if (elementOnLine != null)
                                            {
                                                before.Add(elementOnLine.Entity, (elementOnLine.Connections & ~Connections.Down));
                                                after.Add(elementOnLine.Entity, (elementOnLine.Connections));
                                            }
                                            // The add record opened above is closed with no
                                            // elements; the change is recorded by DrawLine with
                                            // the before and after connections.
                                            RungControllerChanges.EndAddingLadderElements(ilLadderController.SelectedRung.Entity.Id, new List<LadderElementViewModel>(), new List<LadderElementViewModel>());

                                            // Try to draw a line
                                            RungControllerChanges.DrawLine(ilLadderController.SelectedRung.Entity.Id, before, after);

                                        }
                                       else if ((firstOrDefault != null)
                                            && wasEditingHorizontalDrawing)
                                        {
                                            // A drop made with the horizontal-link group tool is
                                            // recorded in the same way, looking left instead of
                                            // up: the element on the cell without Left and the
                                            // element in the column before it without Right.
                                            Dictionary<LadderEntity, Connections> before = new Dictionary<LadderEntity, Connections>();
                                            Dictionary<LadderEntity, Connections> after = new Dictionary<LadderEntity, Connections>();

                                            LadderElementViewModel droppedElementOnType = ilLadderController.SelectedRung.LadderElements.GetItemFromCell(firstOrDefault.Row, firstOrDefault.Column);
                                            LadderElementViewModel elementOnLine =
                                                ilLadderController.SelectedRung.LadderElements.GetItemFromCell(firstOrDefault.Row, firstOrDefault.Column-1);

                                            if (droppedElementOnType != null)
                                            {
                                                before.Add(droppedElementOnType.Entity, (droppedElementOnType.Connections & ~Connections.Left));
                                                after.Add(droppedElementOnType.Entity, (droppedElementOnType.Connections));
                                            }
                                            if (elementOnLine != null)
                                            {
                                                before.Add(elementOnLine.Entity, (elementOnLine.Connections & ~Connections.Right));
                                                after.Add(elementOnLine.Entity, (elementOnLine.Connections));
                                            }
                                            RungControllerChanges.EndAddingLadderElements(ilLadderController.SelectedRung.Entity.Id, new List<LadderElementViewModel>(), new List<LadderElementViewModel>());

                                            // Try to draw a line
                                            RungControllerChanges.DrawLine(ilLadderController.SelectedRung.Entity.Id, before, after);

                                        }
                                        else
                                        // A real drop occured
                                        {
                                            // A real drop: the dropped elements still in the rung
                                            // are recorded as added, and those put back on valid
                                            // backup cells are passed as the second list.
                                            RungControllerChanges.EndAddingLadderElements(ilLadderController.SelectedRung.Entity.Id, droppedElements.Where(elem => ilLadderController.SelectedRung.LadderElements.Contains(elem)).ToList(), newCreatedElements);
                                        }
                                    }
                                    else
                                    {
                                        // A move: the state after the move is a fresh copy of
                                        // every entity of the rung, recorded against the copy kept
                                        // at an earlier Enter.
                                        List<LadderEntity> afterMove =
                                            ilLadderController.SelectedRung.LadderElements.Select(
                                                ladderElement =>
                                                new LadderEntity(ladderElement.Entity, ladderElement.Entity.Id)).ToList();

                                        RungControllerChanges.EndMovingLadderElements(ilLadderController.SelectedRung.Entity.Id,
                                                                                      droppedElements,
                                                                                      _cloneLadderEntities, afterMove);
                                        // The kept copy is cleared so that it serves a single move
                                        // only.
                                        _cloneLadderEntities = null;
                                    }
                                }
                                // Enter never goes on to the shortcuts, whether or not it ran.
                                e.Handled = true;
                            }
                            return;

                        case Key.Tab:
                            // Tab with exactly one element selected raises its EditionIndex by
                            // one. Any other selection leaves Tab unhandled.
                            if (ilLadderController.SelectedRung.SelectedElements.Count() == 1)
                            {
                                ilLadderController.SelectedRung.SelectedElements.First().EditionIndex += 1;
                                e.Handled = true;
                            }
                            return;

                        case Key.A:
                            // Ctrl+A selects every item of the selected rung. A without Ctrl goes
                            // on to the shortcut lookup.
                            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                            {
                                ilLadderController.SelectAllSelectedRungItems();
                                e.Handled = true;
                                return;
                            }

                            break;

                        case Key.LeftCtrl:
                        case Key.RightCtrl:
                            // With a drawing tool, Ctrl starts a drawing in the rung view, and the
                            // selected element stops floating; releasing Ctrl ends the drawing
                            // (see key up). With any other tool, Ctrl turns on multi selection
                            // until it is released.
                            if (ilLadderController.SelectedTool.IsDrawingTool())
                            {
                                if (ilLadderController.SelectedRung.AttachedView != null)
                                {
                                    ilLadderController.SelectedRung.AttachedView.StartDrawing();
                                    // A drawing tool can't drag'n'drop items because no item can be dragged under another item
                                    LadderElementViewModel elem = ilLadderController.SelectedRung.SelectedElements.FirstOrDefault();
                                    if (elem != null)
                                    {
                                        elem.IsFloating = false;
                                    }
                                }
                            }
                            else
                            {
                                ilLadderController.ActivateLadderMultiSelection();
                            }

                            e.Handled = true;
                            return;

                        case Key.LeftShift:
                        case Key.RightShift:
                            // Extended selection stays on until no Shift key is down at a key up.
                            ilLadderController.ActivateLadderExtendedSelection();
                            e.Handled = true;
                            return;

                        case Key.Right:
                            {
                                // While a drawing is in progress with a drawing tool, an arrow
                                // draws one cell further in its direction. Otherwise it moves the
                                // ladder selection. Arrow keys are always marked handled and never
                                // reach the shortcuts.
                                if (ilLadderController.SelectedTool.IsDrawingTool()
                                    && ilLadderController.SelectedRung.AttachedView != null
                                    && ilLadderController.SelectedRung.AttachedView.IsDrawing)
                                {
                                    ilLadderController.SelectedRung.AttachedView.DrawInDirection(DrawingDirection.Right);
                                }
                                else
                                {
                                    ilLadderController.UpdateLadderSelection(e.Key);
                                }
                            }
                            e.Handled = true;
                            return;

                        case Key.Left:
                            {
                                if (ilLadderController.SelectedTool.IsDrawingTool()
                                    && ilLadderController.SelectedRung.AttachedView != null
                                    && ilLadderController.SelectedRung.AttachedView.IsDrawing)
                                {
                                    ilLadderController.SelectedRung.AttachedView.DrawInDirection(DrawingDirection.Left);
                                }
                                else
                                {
                                    ilLadderController.UpdateLadderSelection(e.Key);
                                }
                            }
                            e.Handled = true;
                            return;

                        case Key.Up:
                            {
                                // Up and Down behave like Left and Right, except that with nothing
                                // selected they go to the previous or next rung, found from the
                                // rung's RungIndex.
                                if (ilLadderController.SelectedTool.IsDrawingTool()
                                    && ilLadderController.SelectedRung.AttachedView != null
                                    && ilLadderController.SelectedRung.AttachedView.IsDrawing)
                                {
                                    ilLadderController.SelectedRung.AttachedView.DrawInDirection(DrawingDirection.Up);
                                }
                                else if (ilLadderController.SelectedRung.SelectedElements.Any())
                                {
                                    ilLadderController.UpdateLadderSelection(e.Key);
                                }
                                else
                                {
                                    ilLadderController.SelectPreviousRung(ilLadderController.SelectedRung.Entity.RungIndex);
                                }
                            }
                            e.Handled = true;
                            return;

                        case Key.Down:
                            {
                                if (ilLadderController.SelectedTool.IsDrawingTool()
                                    && ilLadderController.SelectedRung.AttachedView != null
                                    && ilLadderController.SelectedRung.AttachedView.IsDrawing)
                                {
                                    ilLadderController.SelectedRung.AttachedView.DrawInDirection(DrawingDirection.Down);
                                }
                                else if (ilLadderController.SelectedRung.SelectedElements.Any())
                                {
                                    ilLadderController.UpdateLadderSelection(e.Key);
                                }
                                else
                                {
                                    ilLadderController.SelectNextRung(ilLadderController.SelectedRung.Entity.RungIndex);
                                }
                            }
                            e.Handled = true;
                            return;

                        default:
                            // Any other key ends multi and extended selection and goes on to the
                            // shortcut lookup below.
                            ilLadderController.DesactivateLadderMultiSelection();
                            ilLadderController.DesactivateLadderExtendedSelection();
                            break;
                    }
                }
                // Instruction list
                else if (ilLadderController.SelectedRung != null && !ilLadderController.SelectedRung.IsLadderSelected && ilLadderController.SelectedRung.AttachedView != null)
                {
                    switch (e.Key)
                    {
                        // The Return / Enter key is pressed
                        case Key.Return:
                            // Return with no modifier splits the line being edited at the caret.
                            // It needs a line in edition, a caret position other than -1, and a
                            // line that allows insertion.
                            if (Keyboard.Modifiers == ModifierKeys.None)
                            {
                                InstructionLineViewModel instruction = ilLadderController.SelectedRung.InstructionLines.FirstOrDefault(inst => inst.IsEditing);
                                int carretPosition = ilLadderController.SelectedRung.AttachedView.GetInstructionLineCarretPosition(e.OriginalSource);

                                if (instruction != null && carretPosition != -1)
                                {
                                    if (ilLadderController.CanInsertNewLine(instruction.SerialNumber))
                                    {
                                        // e.OriginalSource is cast to the TextBox being edited,
                                        // and its text goes along with the line and the caret.
                                        ilLadderController.InsertNewLine(new Tuple<InstructionLineViewModel, int>(instruction, carretPosition), ((System.Windows.Controls.TextBox)e.OriginalSource).Text);
                                    }
                                }
							}

                            break;

						case Key.A:
							// Only Ctrl, with no other modifier, makes A select all IL lines, and
							// only when the controller allows it.
							if (Keyboard.Modifiers == ModifierKeys.Control && ilLadderController.CanSelectAllIlLine())
							{
								ilLadderController.SelectAllIlLine();
							}
							break;

                        case Key.Left:
                            // Left is marked handled when no text is being edited: either
                            // instructions are selected and none is edited, or nothing is selected
                            // and no line or comment is edited. While a line or its comment is
                            // edited, the key reaches the text box.
                            if (ilLadderController.SelectedRung.SelectedInstructions.Any())
                            {
                                InstructionLineViewModel instruction =
                                  ilLadderController.SelectedRung.InstructionLines.FirstOrDefault(
									inst => inst.IsEditing || inst.IsEditingComment);

                                if (instruction == null)
                                {
                                    e.Handled = true;
                                }
                            }
                            else if (!ilLadderController.SelectedRung.InstructionLines.Any(inst => inst.IsEditing || inst.IsEditingComment))
                            {
                                e.Handled = true;
                            }
                            return;

						case Key.Right:
							// With no selected line being edited (including no selection at all,
							// where All is true), Right passes on. Otherwise every line is
							// unselected and SelectIlLine(0, true) is called.
							if (ilLadderController.SelectedRung == null
								|| ilLadderController.SelectedRung.SelectedInstructions.All(inst => !inst.IsEditing && !inst.IsEditingComment))
							{
							    break;
							}

						    ilLadderController.SelectedRung.UnSelectAllInstructionsLines();
						    ilLadderController.SelectedRung.SelectIlLine(0, true);
                            break;
						case Key.Tab:
                            // Tab with no modifier is handed to SwitchIlComment.
                            if (Keyboard.Modifiers == ModifierKeys.None)
                            {
                                ilLadderController.SwitchIlComment();
                            }
						    break;
						// Ctrl+F : find selected symbol usages
						case Key.F:
							// Ctrl+F alone asks the IL view to show the cross references.
							if (Keyboard.Modifiers == ModifierKeys.Control)
							{
								ilLadderController.SelectedRung.AttachedView.ShowCrossRefFromIl();
							}
							break;
						case Key.Up:
						case Key.Down:
                            // With instructions selected, Up and Down move from the line being
                            // edited (its SerialNumber) to the line above or below, if there is
                            // one. Example: with 5 lines, Down from 3 goes to 4, and Down from 4
                            // does nothing. With nothing selected, they go to the next or previous
                            // rung.
                            if (ilLadderController.SelectedRung.SelectedInstructions.Any())
                            {
                                InstructionLineViewModel instruction =
                                    ilLadderController.SelectedRung.InstructionLines.FirstOrDefault(
                                        inst => inst.IsEditing || inst.IsEditingComment);

                                if (instruction != null)
                                {
                                    int instructionLineIndex = instruction.SerialNumber;
                                    if ((e.Key == Key.Down && instructionLineIndex < ilLadderController.SelectedRung.InstructionLines.Count - 1)
                                        || (e.Key == Key.Up && instructionLineIndex > 0))
                                    {
                                        // Without Ctrl, the other selected lines are unselected
                                        // first; with Ctrl they stay selected.
                                        if (Keyboard.Modifiers != ModifierKeys.Control && ilLadderController.CanUnSelectAllInstructionsLines())
                                        {
                                            ilLadderController.UnSelectAllInstructionsLines();
                                        }

                                        ilLadderController.ChangeLine(instructionLineIndex, e.Key == Key.Up ? instructionLineIndex - 1 : instructionLineIndex + 1);
                                    }
                                }
                                // Marked handled whenever instructions are selected, even at the
                                // first or last line.
                                e.Handled = true;
                              }
                            else if (e.Key == Key.Down)
                            {
                                ilLadderController.SelectNextRung(ilLadderController.SelectedRung.Entity.RungIndex);
                            }
                            else if (e.Key == Key.Up)
                            {
                                ilLadderController.SelectPreviousRung(ilLadderController.SelectedRung.Entity.RungIndex);
                            }
                            break;
                    }
                }

                // Ladder shortcuts
                if (ilLadderController.SelectedRung != null && ilLadderController.SelectedRung.IsLadderSelected && LadderSettings.ShortcutSet != null && IsNotProtected)
                {
                    // Shortcuts need the ladder part selected, a shortcut set and IsNotProtected.
                    // The key and modifiers are turned into a typed character, for shortcuts given
                    // as characters.
                    string asciiKey = ShortcutKeysHelper.GetAsciiKey(e.Key, Keyboard.Modifiers);
                    foreach (LadderShortcut shortcut in LadderSettings.ShortcutSet.Shortcuts)
                    {
                        // A shortcut matches on its typed character, on its key with exactly its
                        // modifiers, or on its alternative key with its alternative modifiers.
                        // SystemKey is compared too, for keys WPF reports as system keys, such as
                        // those pressed with Alt.
                        if (LadderShortcutMatch.IsCharacterTyped(asciiKey, shortcut.ShortcutKey)
                            || (shortcut.Key != Key.None && (e.Key == shortcut.Key || e.SystemKey == shortcut.Key) && Keyboard.Modifiers == shortcut.ModifierKeys)
                            || (shortcut.HasAlternativeShortcut && (e.Key == shortcut.AlternativeKey || e.SystemKey == shortcut.AlternativeKey) && Keyboard.Modifiers == shortcut.AlternativeModifierKeys))
                        {
                            // When connected, a shortcut that is not enabled online ends the
                            // handling and does nothing.
                            if (ApplicationContext.IsConnected && !shortcut.IsEnabledOnline)
                            {
                                return;
                            }

                            bool isAddingElement = false;
                            // New elements connect to the left, and also upward in branch mode.
                            // Every parallel contact adds Up, and a vertical line replaces all of
                            // this with Up alone.
                            Connections connections = Connections.Left;
                            if (ilLadderController.IsBranchMode)
                            {
                                connections |= Connections.Up;
                            }
                            // Any pending branch is removed before the action runs, even for
                            // actions that add nothing.
                            ilLadderController.SelectedRung.RemoveBranch();

                            switch (shortcut.Action)
                            {
                                // Contacts, the not operator, horizontal and vertical lines and
                                // comparison blocks choose their tool and add an element.
                                case LadderAction.NormallyOpenContact:
                                    ilLadderController.SelectedTool = ProgramElementTypes.NormallyOpenContact;
                                    isAddingElement = true;
                                    break;
                                case LadderAction.ParallelNormallyOpenContact:
                                    ilLadderController.SelectedTool = ProgramElementTypes.ParallelNormallyOpenContact;
                                    connections |= Connections.Up;
                                    isAddingElement = true;
                                    break;
                                case LadderAction.NormallyClosedContact:
                                    ilLadderController.SelectedTool = ProgramElementTypes.NormallyClosedContact;
                                    isAddingElement = true;
                                    break;
                                case LadderAction.ParallelNormallyClosedContact:
                                    ilLadderController.SelectedTool = ProgramElementTypes.ParallelNormallyClosedContact;
                                    connections |= Connections.Up;
                                    isAddingElement = true;
                                    break;
                                case LadderAction.RisingEdgeContact:
                                    ilLadderController.SelectedTool = ProgramElementTypes.RisingEdgeContact;
                                    isAddingElement = true;
                                    break;
                                case LadderAction.ParallelRisingEdgeContact:
                                    ilLadderController.SelectedTool = ProgramElementTypes.ParallelRisingEdgeContact;
                                    connections |= Connections.Up;
                                    isAddingElement = true;
                                    break;
                                case LadderAction.FallingEdgeContact:
                                    ilLadderController.SelectedTool = ProgramElementTypes.FallingEdgeContact;
                                    isAddingElement = true;
                                    break;
                                case LadderAction.ParallelFallingEdgeContact:
                                    ilLadderController.SelectedTool = ProgramElementTypes.ParallelFallingEdgeContact;
                                    connections |= Connections.Up;
                                    isAddingElement = true;
                                    break;
                                case LadderAction.NotOperator:
                                    ilLadderController.SelectedTool = ProgramElementTypes.NotOperator;
                                    isAddingElement = true;
                                    break;
                                case LadderAction.Coil:
                                    // Coils, step coils, subroutine calls, jumps and operation
                                    // blocks are refused in a transition POU: the tool is kept,
                                    // nothing is added, and the key is not marked handled.
                                    if (!(ilLadderController is TransitionPouController))
                                    {
                                        ilLadderController.SelectedTool = ProgramElementTypes.Coil;
                                        isAddingElement = true;
                                    }
                                    break;
                                case LadderAction.NegatedCoil:
                                    if (!(ilLadderController is TransitionPouController))
                                    {
                                        ilLadderController.SelectedTool = ProgramElementTypes.NegatedCoil;
                                        isAddingElement = true;
                                    }
                                    break;
                                case LadderAction.SetCoil:
                                    if (!(ilLadderController is TransitionPouController))
                                    {
                                        ilLadderController.SelectedTool = ProgramElementTypes.SetCoil;
                                        isAddingElement = true;
                                    }
                                    break;
                                case LadderAction.ResetCoil:
                                    if (!(ilLadderController is TransitionPouController))
                                    {
                                        ilLadderController.SelectedTool = ProgramElementTypes.ResetCoil;
                                        isAddingElement = true;
                                    }
                                    break;
                                case LadderAction.SetStepCoil:
                                    if (!(ilLadderController is TransitionPouController))
                                    {
                                        ilLadderController.SelectedTool = ProgramElementTypes.SetStepCoil;
                                        isAddingElement = true;
                                    }
                                    break;
                                case LadderAction.ResetStepCoil:
                                    if (!(ilLadderController is TransitionPouController))
                                    {
                                        ilLadderController.SelectedTool = ProgramElementTypes.ResetStepCoil;
                                        isAddingElement = true;
                                    }
                                    break;
                                case LadderAction.CallSubroutine:
                                    if (!(ilLadderController is TransitionPouController))
                                    {
                                        ilLadderController.SelectedTool = ProgramElementTypes.CallSubroutine;
                                        isAddingElement = true;
                                    }
                                    break;
                                case LadderAction.JumpToLabel:
                                    if (!(ilLadderController is TransitionPouController))
                                    {
                                        ilLadderController.SelectedTool = ProgramElementTypes.JumpToLabel;
                                        isAddingElement = true;
                                    }
                                    break;
                                case LadderAction.HorizontalLine:
                                    ilLadderController.SelectedTool = ProgramElementTypes.HorizontalLinkGroup;
                                    isAddingElement = true;
                                    break;
                                case LadderAction.VerticalLine:
                                    connections = Connections.Up;
                                    ilLadderController.SelectedTool = ProgramElementTypes.VerticalLink;
                                    isAddingElement = true;
                                    break;
                                case LadderAction.ComparisonBlock:
                                    ilLadderController.SelectedTool = ProgramElementTypes.ComparisonBlock;
                                    isAddingElement = true;
                                    break;
                                case LadderAction.OperationBlock:
                                    if (!(ilLadderController is TransitionPouController))
                                    {
                                        ilLadderController.SelectedTool = ProgramElementTypes.OperationBlock;
                                        isAddingElement = true;
                                    }
                                    break;
                                case LadderAction.OpenBranch:
                                    // Open and close branch only choose the tool; no element is
                                    // added.
                                    ilLadderController.SelectedTool = ProgramElementTypes.OpenBranch;
                                    break;
                                case LadderAction.CloseBranch:
                                    ilLadderController.SelectedTool = ProgramElementTypes.CloseBranch;
                                    break;
                                case LadderAction.BranchModeOn:
                                    ilLadderController.IsBranchMode = true;
                                    // When branching is enabled, a floating element that is not
                                    // final gets Up, stored as its temporary connection; on row 0
                                    // Up is taken off again after it is stored. The branch is then
                                    // updated for the floating element, whether it is final or
                                    // not.
                                    if (ilLadderController.IsBranchingEnabled())
                                    {
                                        LadderElementViewModel floatingElement = ilLadderController.SelectedRung.LadderElements.FirstOrDefault(item => item.IsFloating);
                                        if (floatingElement != null)
                                        {
                                            if (!floatingElement.IsFinal)
                                            {
                                                floatingElement.Connections |= Connections.Up;
                                                floatingElement.StoreTemporaryConnection();
                                                // The first row can't be connected upwards
                                                if (floatingElement.Row == 0)
                                                {
                                                    floatingElement.Connections &= ~Connections.Up;
                                                }
                                            }
                                            ilLadderController.SelectedRung.UpdateBranch(floatingElement);
                                        }
                                    }
                                    break;
                                case LadderAction.BranchModeOff:
                                    ilLadderController.IsBranchMode = false;
                                    // Branch mode off takes Up off the first floating element and
                                    // stores that as its temporary connection.
                                    LadderElementViewModel floatingItem = ilLadderController.SelectedRung.LadderElements.FirstOrDefault(item => item.IsFloating);
                                    if (floatingItem != null)
                                    {
                                        floatingItem.Connections &= ~Connections.Up;
                                        floatingItem.StoreTemporaryConnection();
                                    }
                                    break;
                                case LadderAction.Eraser:
                                    // Eraser and free drawing only choose the tool.
                                    ilLadderController.SelectedTool = ProgramElementTypes.Eraser;
                                    break;
                                case LadderAction.FreeDrawing:
                                    ilLadderController.SelectedTool = ProgramElementTypes.FreeDrawing;
                                    break;
                                case LadderAction.OpenFunctionBlocksMenu:
                                    // Menu actions raise OpenLadderMenuRequested with their
                                    // action, if anything has subscribed to it.
                                    if (ilLadderController.OpenLadderMenuRequested != null)
                                    {
                                        ilLadderController.OpenLadderMenuRequested.Invoke(this, new ProgramLadderToolbarEventArgs(LadderAction.OpenFunctionBlocksMenu));
                                    }
                                    break;
                                case LadderAction.OpenOperationsMenu:
                                    if (ilLadderController.OpenLadderMenuRequested != null)
                                    {
                                        ilLadderController.OpenLadderMenuRequested.Invoke(this, new ProgramLadderToolbarEventArgs(LadderAction.OpenOperationsMenu));
                                    }
                                    break;
                                case LadderAction.OpenCoilsMenu:
                                    if (ilLadderController.OpenLadderMenuRequested != null)
                                    {
                                        ilLadderController.OpenLadderMenuRequested.Invoke(this, new ProgramLadderToolbarEventArgs(LadderAction.OpenCoilsMenu));
                                    }
                                    break;
                            }

                            // Every element's connections are stored as its initial state after
                            // the action, whether or not an element is then added.
                            foreach (LadderElementViewModel item in ilLadderController.SelectedRung.LadderElements)
                            {
                                item.StoreInitialConnection();
                            }

                            // Only an add marks the key handled. It ends multi and extended
                            // selection, adds an element for the selected tool with the chosen
                            // connections, and selects it.
                            if (isAddingElement)
                            {
                                e.Handled = true;
                                ilLadderController.DesactivateLadderMultiSelection();
                                ilLadderController.DesactivateLadderExtendedSelection();
                                LadderElementViewModel newElement = ilLadderController.SelectedRung.AddNewElement(ilLadderController.SelectedTool, connections, ilLadderController.IsBranchingEnabled());
                                ilLadderController.UpdateLadderSelection(newElement, true);
                            }
                            // The first matching shortcut ends the handling; no later shortcut is
                            // tried.
                            return;
                        }
                    }
                }
            }
            else if (e.IsUp && ilLadderController.SelectedRung != null)
            {
                // Ladder
                if (ilLadderController.SelectedRung.IsLadderSelected)
                {
                    // On key up, extended and multi selection end only once both keys of their
                    // pair are released. Example: releasing the left Ctrl while the right Ctrl is
                    // held keeps multi selection on.
                    if (!Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift))
                    {
                        ilLadderController.DesactivateLadderExtendedSelection();
                    }
                    if (!Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        ilLadderController.DesactivateLadderMultiSelection();
                    }
                    if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                    {
                        if (ilLadderController.SelectedTool.IsDrawingTool()
                            && ilLadderController.SelectedRung.AttachedView != null)
                        {
                            // Releasing Ctrl ends a drawing made with a drawing tool: it is
                            // cancelled when Z or Y is still held down, and stopped otherwise.
                            if (Keyboard.IsKeyDown(Key.Z) || Keyboard.IsKeyDown(Key.Y))
                            {
                                ilLadderController.SelectedRung.AttachedView.CancelDrawing();
                            }
                            else
                            {
                                ilLadderController.SelectedRung.AttachedView.StopDrawing();
                            }
                        }
                    }

                    if (e.Key == Key.Enter || e.Key == Key.Escape)
                    {
                        bool isEditing = false;
						if (ilLadderController.SelectedRung.SelectedElements.Count() == 1)
                        {
                            LadderElementViewModel item = ilLadderController.SelectedRung.SelectedElements.First();
                            // Enter or Escape ends the edition of a single selected element whose
                            // EditionIndex is 1, 2 or 3 by setting it to -1.
                            if (item.EditionIndex == 1 || item.EditionIndex == 2 || item.EditionIndex == 3)
                            {
                                item.EditionIndex = -1;
                                isEditing = true;
                            }
                        }

                        // Escape with no edition to end resets the rung: temporary items go, the
                        // selection is cleared, empty cells are removed, the height is updated,
                        // and focus returns to the POU view.
                        if (!isEditing && e.Key == Key.Escape)
                        {
                            ilLadderController.SelectedRung.ResetTemporaryItems(false);
                            ilLadderController.UnselectAllLadderItems();
                            ilLadderController.SelectedRung.RemoveEmptyCells(null);
                            ilLadderController.SelectedRung.UpdateRungHeight(true, true, true);
                            base.AttachedView.SetFocusToPouView();
                            return;
                        }
                    }
                }
                else
                {
                    // In the IL part, Escape unselects the lines, removes empty lines, updates the
                    // rung height and gives focus back to the POU view.
                    if (e.Key == Key.Escape)
                    {
                        ilLadderController.UnSelectAllInstructionsLines();
                        ilLadderController.SelectedRung.RemoveEmptyLines(null);
                        ilLadderController.SelectedRung.UpdateRungHeight(true, true, true);
                        base.AttachedView.SetFocusToPouView();
                    }
                }
            }
        }
    }
}
