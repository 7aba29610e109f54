/*
 * Turns mouse clicks in the instruction list of the selected rung into line selections, and
 * switches the workspace view when the data tree selection changes. It also tracks whether certain
 * text boxes are being edited, keeps one Grafcet presenter per Grafcet controller, and answers
 * whether several workspace commands may run. Grafcet presenters cached in `_grafcetPresenters` by
 * GetGrafcetPresenter stay subscribed until ReleaseGrafcetPresenter or ReleaseAllPresenters
 * unsubscribes and drops them. A tree selection change first offers any pending mapping changes to
 * the view, then stores the new tree item type and rebuilds the view model under a wait cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    /// <summary>
    /// Presenter class of the Program Workspace module.
    /// </summary>
    public partial class ProgramWorkspacePresenter : ProgramWorkspaceController, ICopyService, IGrafcetPresenterManager
    {
        /// <summary>
        /// Mouse up or down command.
        /// </summary>
        /// <param name="e"> The event.</param>
        public void OnProgramEditorMouseUpOrDown(ProgramMouseEventArgs e)
        {
            // Only an IL/Ladder POU has rungs with instruction lines, so for any other selected
            // POU controller the click is ignored.
            IlLadderController ilLadderController = SelectedPouController as IlLadderController;

            if (ilLadderController != null)
            {
                //Step 1 : Get the selected line
                if (ilLadderController.SelectedRung != null)
                {
                    // Line selection happens only while the selected rung is not showing its
                    // ladder form; otherwise nothing changes.
                    if (ilLadderController.SelectedRung.IsLadderSelected == false)
                    {
                        if (ilLadderController.SelectedRung.AttachedView == null)
                        {
                            // Without an attached view the clicked element can't be mapped to a
                            // line, so the error is logged and the selection is left untouched.
                            this.LogError("No attached view for selected rung " + ilLadderController.SelectedRung.RungViewModel.DisplayedName);
                            return;
                        }

                        // Maps the clicked visual element to its instruction line; a click outside
                        // any line returns here, before editing is ended or empty lines removed.
                        InstructionLineViewModel selectedLine = ilLadderController.SelectedRung.AttachedView.GetInstructionLineViewModel(e.OriginalSource);

                        if (selectedLine == null)
                        {
                            return;
                        }

                        // Stays true when no line is being edited or when the clicked line is the
                        // one being edited; only then is the clicked line passed to
                        // RemoveEmptyLines.
                        bool isTheSameLineSelected = true;

                        InstructionLineViewModel lineInEdition = ilLadderController.SelectedRung.InstructionLines.FirstOrDefault(
                                                                inst => inst.IsEditing);

                        if (lineInEdition != null && lineInEdition.SerialNumber != selectedLine.SerialNumber)
                        {
                            isTheSameLineSelected = false;
                        }
                        
                        // Ends editing on every line of the rung, iterating over a copied list,
                        // before empty lines are removed.
                        foreach (var instructionLine in ilLadderController.SelectedRung.InstructionLines.ToList())
                        {
                            instructionLine.IsEditing = false;
                        }

                        ilLadderController.SelectedRung.RemoveEmptyLines(isTheSameLineSelected? selectedLine : null);

                        // Recomputes the rung height after empty lines may have been removed, so
                        // the displayed rung matches its line count.
                        ilLadderController.SelectedRung.UpdateRungHeight(true, true);

                        // A button release only ends editing and tidies lines; the selection
                        // changes only on a press.
                        if (e.State == MouseButtonState.Pressed)
                        {
                            //The key control is down.
                            if (Keyboard.IsKeyDown(Key.LeftCtrl))
                            {
                                //Add or remove line to selected lines
                                ilLadderController.SelectedRung.SelectIlLine(selectedLine.SerialNumber, !selectedLine.IsSelected);
                            }
                            //The key shift is down.
                            else if (Keyboard.IsKeyDown(Key.LeftShift))
                            {
                                //Use first selection as begin selection.
                                int firstSelection = selectedLine.SerialNumber;

                                //If there is already a selected line, add to the selection.
                                if (ilLadderController.SelectedRung.SelectedInstructions.Count > 0)
                                {
                                    // The anchor is the lowest serial number among the lines
                                    // already selected, not the line clicked first.
                                    var firstSelected = ilLadderController.SelectedRung.SelectedInstructions.OrderBy(instr => instr.SerialNumber).First();
                                    firstSelection = firstSelected.SerialNumber;
                                }

                                int secondSelection = selectedLine.SerialNumber;
                                if (firstSelection > secondSelection)
                                {
                                    firstSelection = secondSelection;
                                    if (ilLadderController.SelectedRung.SelectedInstructions.Count > 0)
                                    {
                                        var lastSelected = ilLadderController.SelectedRung.SelectedInstructions.OrderBy(instr => instr.SerialNumber).Last();
                                        // The + 1 keeps the highest selected line inside the
                                        // half-open range built below.
                                        secondSelection = lastSelected.SerialNumber + 1;
                                    }
                                }
                                
                                ilLadderController.SelectedRung.UnSelectAllInstructionsLines();

                                // The upper bound is excluded, so the clicked line, usually the
                                // upper end, must be selected separately afterwards.
                                Func<InstructionLineViewModel, bool> selectInstruction =
                                                instr => instr.SerialNumber >= firstSelection && instr.SerialNumber < secondSelection;

                                foreach (var instruction in ilLadderController.SelectedRung.InstructionLines.Where(selectInstruction))
                                {
                                    ilLadderController.SelectedRung.SelectIlLine(instruction.SerialNumber, true);
                                }

                                ilLadderController.SelectedRung.SelectIlLine(selectedLine.SerialNumber, true);
                            }
                            else
                            {
                                //Unselect all the instruction lines and select the instruction under the mouse.
                                ilLadderController.SelectedRung.UnSelectAllInstructionsLines();
                                // A plain click replaces the whole selection with the clicked
                                // line.
                                ilLadderController.SelectedRung.SelectIlLine(selectedLine.SerialNumber, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The on data tree selection changed event handler.
        /// </summary>
        /// <param name="args">The event.</param>
        private void OnDataTreeSelectionChanged(ProgramTreeSelectionChangeEventArgs args)
        {
            // Gives the view the chance to apply pending mapping changes before the selected tree
            // item type is replaced.
            if (ApplyAllCommandCanExecute() && this.AttachedView != null)
            {
                this.AttachedView.AskApplyMappingChanges();
            }

            if (this.AttachedView != null)
            {
                // for function blocks
                ProgramElementTypes elementType;
                // Element types recognized as function blocks always expand the configuration
                // area. Other items do so only if listed in the switch below; unlisted types leave
                // it as it is.
                if (ProgramTreeItemTypeHelper.TryGetProgramElementType(args.ProgramTreeItemType, out elementType) &&
                    FunctionBlockFactoryManager.Instance.IsFunctionBlock(elementType))
                {
                    AttachedView.ExpandConfiguration();
                }
                else
                {
                    switch (args.ProgramTreeItemType)
                    {
                        case ProgramTreeItemType.Controller:
                        case ProgramTreeItemType.InputOutputMapping:
                        case ProgramTreeItemType.ProcessVariableMapping:
                        case ProgramTreeItemType.IoScanning:
                        case ProgramTreeItemType.InputsSpecialMapping:
                        case ProgramTreeItemType.LocalbusFunctionsMapping:
                        case ProgramTreeItemType.OutputsSpecialMapping:
                        case ProgramTreeItemType.MemoryMapping:
                        case ProgramTreeItemType.MemorySpecialMapping:
                        case ProgramTreeItemType.NetworkMapping:
                        case ProgramTreeItemType.ReservedVariables:
                        case ProgramTreeItemType.SharedMemorySpace:
                        case ProgramTreeItemType.PrivateMemorySpace:
                        case ProgramTreeItemType.InternalPou:
                        case ProgramTreeItemType.SpecialFilterPou:
                        case ProgramTreeItemType.InputConstants:
                        case ProgramTreeItemType.OutputConstants:
                        case ProgramTreeItemType.PouUserConstants:
                        case ProgramTreeItemType.MainPou:
                        case ProgramTreeItemType.Library:
                        case ProgramTreeItemType.LibraryGroup:
                        case ProgramTreeItemType.FunctionBlockInstance:
                        case ProgramTreeItemType.FunctionBlock:
                        case ProgramTreeItemType.Macro:
                        case ProgramTreeItemType.Pou:
                        case ProgramTreeItemType.HmiKeypadScreenManager:
                        case ProgramTreeItemType.HmiKeypadScreenItem:
                        case ProgramTreeItemType.HmiColorTouchScreenManager:
                        case ProgramTreeItemType.HmiColorTouchScreenItem:
                        case ProgramTreeItemType.ApplicationSettingsPage:
                        case ProgramTreeItemType.OperatorKeysMapping:
                        case ProgramTreeItemType.DevicesOrModules:
                        case ProgramTreeItemType.LocalbusOrCanvas:
                        case ProgramTreeItemType.AliasGroup:
                        case ProgramTreeItemType.Alias:
                        case ProgramTreeItemType.ErrorMessage:
                        case ProgramTreeItemType.ErrorView:
                        case ProgramTreeItemType.SymbolicConfigurationTable:
                        case ProgramTreeItemType.LocalDataConnectionFolder:
                            AttachedView.ExpandConfiguration();
                            break;
                    }
                }
            }

            // A wait cursor is shown while the view model is rebuilt for the new tree item type,
            // and reset to null afterwards.
            SECursor.OverrideCursor = Cursors.Wait;
            this.SelectedProgramTreeItemType = args.ProgramTreeItemType;
            UpdateViewModelAccordingToSelectedType();
            
            SECursor.OverrideCursor = null;
        }

        private void OnTextBoxEditionChanging(object sender, TextBoxEditionModeEventArgs e)
        {
            // Only these suspend reasons update `_isInEdition`; edition mode changes for any other
            // reason are ignored.
            switch (e.SuspendReason)
            {
                case SuspendReason.EditLocalRadixValue:
                case SuspendReason.EditLocalFormatValue:
                case SuspendReason.EditGlobalRadixValue:
                case SuspendReason.EditGlobalFormatValue:
                case SuspendReason.EditGlobalMultiFormatValue:
                case SuspendReason.EditGlobalNotSupportOnlineModification:
                    _isInEdition = e.EditionMode;
                    break;
            }
        }

        /// <summary>
        /// Throws ArgumentNullException for a null controller. With forceNewInstance a new
        /// presenter is returned without being cached, so ReleaseGrafcetPresenter and
        /// ReleaseAllPresenters will not unsubscribe it. Otherwise one presenter is kept per
        /// controller: the first call creates and caches it, and later calls reuse it and attach
        /// the given editor view.
        /// </summary>
        public GrafcetPresenter GetGrafcetPresenter(GrafcetController controller, IGrafcetEditorView editorView, bool forceNewInstance = false)
        {
            if (controller == null)
            {
                throw new ArgumentNullException("controller");
            }

            GrafcetPresenter grafcetPresenter;
            if (forceNewInstance)
            {
                grafcetPresenter = new GrafcetPresenter(controller, editorView);
            }
            else
            {
                if (!_grafcetPresenters.TryGetValue(controller, out grafcetPresenter))
                {
                    grafcetPresenter = new GrafcetPresenter(controller, editorView);
                    _grafcetPresenters.Add(controller, grafcetPresenter);
                }
                else
                {
                    grafcetPresenter.SetGrafcetEditorView(editorView);
                }
            }

            return grafcetPresenter;
        }

        /// <summary>
        /// Throws on a null controller. It unsubscribes the cached presenter's events before
        /// removing it, and does nothing for a controller that was never cached.
        /// </summary>
        public void ReleaseGrafcetPresenter(GrafcetController controller)
        {
            if (controller == null)
            {
                throw new ArgumentNullException("controller");
            }

            if (_grafcetPresenters.ContainsKey(controller))
            {
                _grafcetPresenters[controller].UnsubscribeEvent();
                _grafcetPresenters.Remove(controller);
            }
        }

        /// <summary>
        /// Unsubscribes every cached presenter before clearing the dictionary, so none keeps its
        /// event subscriptions after being dropped.
        /// </summary>
        public void ReleaseAllPresenters()
        {
            foreach (var grafcetPresenter in _grafcetPresenters.Values)
            {
                grafcetPresenter.UnsubscribeEvent();
            }

            _grafcetPresenters.Clear();
        }

        public double LastScaleValue { get; set; }

        public Point LastPositionValues { get; set; }

        public Guid LastSelectedGrafcetPou { get; set; }

        public Guid GrafcetNodeSelectedId { get; set; }

        /// <summary>
        /// Runs the apply-all action for the currently selected mapping type.
        /// </summary>
        private void CanApplyAllExecute()
        {
            ApplyAllCommandExecute(SelectedMappingType);
        }

        /// <summary>
        /// Runs the cancel-all action for the currently selected mapping type.
        /// </summary>
        private void CanCancelAllExecute()
        {
            CancelAllCommandExecute(SelectedMappingType);
        }

        private bool CanOpenDataPoolFileExecute()
        {
            // Allowed only when the application is neither running nor connected and the current
            // project is not password locked.
            return !(ApplicationContext.IsRunning || ApplicationContext.IsConnected) && CurrentProject.IsPasswordLocked == false;
        }

        private bool CanOpenCodesysFileExecute()
        {
            // Same condition as opening a data pool file: not running, not connected, and the
            // project not password locked.
            return !(ApplicationContext.IsRunning || ApplicationContext.IsConnected) && CurrentProject.IsPasswordLocked == false;
        }

        private bool CanAddSubroutineExecute()
        {
            // Without a project or software configuration there is nothing to add a subroutine to,
            // so the command is disabled.
            if (CurrentProject == null || CurrentProject.SoftwareConfiguration == null)
            {
                return false;
            }

            // Periodic, event and free POUs are counted together against one limit. With 63 in
            // total a subroutine can still be added; at 64 the command is disabled.
            IEnumerable<Subroutine> subroutines = CurrentProject.SoftwareConfiguration.PeriodicPous.Cast<Subroutine>().Concat(CurrentProject.SoftwareConfiguration.EventPous.Cast<Subroutine>()).Concat(CurrentProject.SoftwareConfiguration.FreePous.Cast<Subroutine>());
            return CurrentProject != null && CurrentProject.SoftwareConfiguration != null
                   && !(ApplicationContext.IsRunning || ApplicationContext.IsConnected) && CurrentProject.IsPasswordLocked == false
                   && subroutines.Count() < 64;
        }
    }
}
