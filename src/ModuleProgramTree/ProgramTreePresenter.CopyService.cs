/*
 * Keeps the step and transition nodes under a Grafcet node in sync with changes to its element
 * controllers, and implements copy, cut and paste for the program tree. Copy, Cut and Paste hand
 * the work to the matching command objects. The public CanCopy, CanCut and CanPaste checks also
 * require IsActive and a project that is not password-locked, while private overloads taking a
 * CopyType ask the commands for rungs or pous. The GetHighest properties report a CopyType based
 * on selection counts or on the type of object on the clipboard. The remaining methods decide
 * whether a command is available by combining the selected tree item's type with the command's own
 * check.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Clipboard;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using ProgramTreeItemType = JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ProgramTreeItemType;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    public partial class ProgramTreePresenter :
        ProgramTreeController,
        ITextBoxEditionMode,
        ICopyService
    {
		#region Controller events

        /// <summary>
        /// For Move and Reset, the node to update belongs to the selected pou controller: for a
        /// step controller, that is its parent Grafcet pou; otherwise it is the pou itself. Added
        /// and removed elements instead find their node through their own GrafcetController.
        /// </summary>
        private void OnGrafcetElementControllersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Move)
            {
                ITreeNodeViewModel updatedItem = null;
                if (_programController.SelectedPouController != null)
                {
                    updatedItem = GetSelectedPouNodeByPouId((_programController.SelectedPouController is StepPouController ? ((StepPouController)_programController.SelectedPouController).GrafcetController.Pou : _programController.SelectedPouController.Pou).Id);
                }
                if (updatedItem != null)
                {
                    // Children are moved using the controller collection's indices, so this
                    // depends on the node's children being in the same order as
                    // GrafcetElementControllers.
                    updatedItem.Children.Move(e.OldStartingIndex, e.NewStartingIndex);
                }
            }
            else
            {
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    var updatedItem = ((_programController.SelectedPouController != null) ? GetSelectedPouNodeByPouId((_programController.SelectedPouController is StepPouController ? ((StepPouController)_programController.SelectedPouController).GrafcetController.Pou : _programController.SelectedPouController.Pou).Id) : null);
                    if (updatedItem != null)
                    {
                        // ToList takes a snapshot so children can be removed while looping. Only
                        // pou item children are removed; the transition folder itself stays, and
                        // its contents are cleared below.
                        foreach (var pouItem in updatedItem.Children.OfType<PouTreeItemViewModel>().ToList())
                        {
                            pouItem.UnsubscribeEvent();
                            updatedItem.Children.Remove(pouItem);
                        }
                        var transitionfolder = updatedItem.Children.FirstOrDefault(n => n.Type == ProgramTreeItemType.TransitionFolder);
                        if (transitionfolder != null)
                        {
                            foreach (var transitionItem in transitionfolder.Children.ToList())
                            {
                                transitionItem.UnsubscribeEvent();
                                transitionfolder.Children.Remove(transitionItem);
                            }
                        }
                    }
                }
                else
                {
                    if (e.OldItems != null)
                    {
                        foreach (PouController pou in e.OldItems)
                        {
                            // A removed step has its rung and StepNumber listeners detached. If
                            // its node is not a direct child of the Grafcet node, it is looked for
                            // as a transition inside the transition folder.
                            var oldGrafcetPouController = pou as StepPouController;
                            if (oldGrafcetPouController != null)
                            {
                                oldGrafcetPouController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                                oldGrafcetPouController.Pou.PropertyChanged -= OnGrafcetStepPouPropertyChanged;
                                var grafcetPouItem = GetSelectedPouNodeByPouId(oldGrafcetPouController.GrafcetController.Pou.Id);
                                var removedStepItem = grafcetPouItem.Children.OfType<PouTreeItemViewModel>().FirstOrDefault(n => n.Pou.Id == oldGrafcetPouController.Pou.Id);
                                if (removedStepItem != null)
                                {
                                    removedStepItem.UnsubscribeEvent();
                                    grafcetPouItem.Children.Remove(removedStepItem);
                                }
                                else
                                {
                                    // Single throws unless there is exactly one transition folder
                                    // under the Grafcet node.
                                    var transitionFolder = grafcetPouItem.Children.Single(n => n.Type == ProgramTreeItemType.TransitionFolder);
                                    var removedTransitItem = (transitionFolder.Children.OfType<TransitionRungTreeItemViewModel>()).FirstOrDefault(n => n.Pou.Id == oldGrafcetPouController.Pou.Id);
                                    if (removedTransitItem != null)
                                    {
                                        removedTransitItem.UnsubscribeEvent();
                                        transitionFolder.Children.Remove(removedTransitItem);
                                    }
                                }
                            }
                        }
                    }
                    if (e.NewItems != null)
                    {
                        foreach (PouController pou in e.NewItems)
                        {
                            var newGrafcetPouController = pou as StepPouController;
                            if (newGrafcetPouController != null)
                            {
                                var grafcetPouItem = GetSelectedPouNodeByPouId(newGrafcetPouController.GrafcetController.Pou.Id);
                                // A new step node is added and then moved to its place by step
                                // number. Transitions are cast to TransitionPouController and
                                // added under the Grafcet node instead.
                                if (!newGrafcetPouController.IsTransitionPou)
                                {
                                    AddGrafcetStepPouNode(newGrafcetPouController, grafcetPouItem, true);
                                    OrderGrafcetNodeStep((GrafcetStepPou)newGrafcetPouController.Pou);
                                }
                                else
                                {
                                    AddGrafcetTransition((TransitionPouController)newGrafcetPouController, grafcetPouItem, true);
                                }
                                // The parent is expanded so the added step or transition can be
                                // seen.
                                grafcetPouItem.IsExpanded = true;
                            }
                        }
                    }
                }
            }
        }
        #endregion Controller events

        #region ICopyService Implementation

        /// <summary>
        /// The three public Can checks all require this flag; Copy, Cut and Paste do not check it
        /// themselves.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        ///     Copying the selected objects
        /// </summary>
        public void Copy()
        {
            // When both can be copied, rungs take priority over pous.
            if (CanCopy(CopyType.Rung))
            {
                CopySelectedRungsCommand.Execute(null);
            }
            else if (CanCopy(CopyType.Pou))
            {
                CopySelectedPousCommand.Execute(null);
            }
        }

        /// <summary>
        ///     If a copy is allowed
        /// </summary>
        public bool CanCopy()
        {
            // Requires the presenter to be active, the project not to be password-locked, and at
            // least one of the copy commands to be executable.
            return IsActive && !CurrentProject.IsPasswordLocked
                && (CanCopy(CopyType.Pou) ||
                   CanCopy(CopyType.Rung));
        }

        /// <summary>
        ///     Check if a copy is allowed by a given CopyType.
        /// </summary>
        /// <param name="type">the copy type</param>
        /// <returns>if the copy is allowed</returns>
        private bool CanCopy(CopyType type)
        {
            var can = false;

            switch (type)
            {
                case CopyType.Rung:
                    can = CopySelectedRungsCommand.CanExecute(null);
                    break;

                case CopyType.Pou:
                    can = CopySelectedPousCommand.CanExecute(null);
                    break;
            }

            return can;
        }

        /// <summary>
        ///     Cutting the selected objects
        /// </summary>
        public void Cut()
        {
            if (CanCut(CopyType.Rung))
            {
                CutSelectedRungsCommand.Execute(null);
            }
            else if (CanCut(CopyType.Pou))
            {
                CutSelectedPousCommand.Execute(null);
            }
        }

        /// <summary>
        ///     If a cut is allowed
        /// </summary>
        public bool CanCut()
        {
            return IsActive && !CurrentProject.IsPasswordLocked
                && (CanCut(CopyType.Rung) ||
                   CanCut(CopyType.Pou));
        }

        /// <summary>
        ///     Check if a cut is allowed by a given CopyType.
        /// </summary>
        /// <param name="type">the copy type</param>
        /// <returns>if the cut is allowed</returns>
        private bool CanCut(CopyType type)
        {
            var can = false;

            switch (type)
            {
                case CopyType.Rung:
                    // A cut of either kind is allowed only if the same kind can be both copied and
                    // deleted.
                    can = CanCopy(type) && DeleteSelectedRungsCommand.CanExecute(null);
                    break;

                case CopyType.Pou:
                    can = CanCopy(type) && DeleteSelectedPousCommand.CanExecute(null);
                    break;
            }

            return can;
        }

        /// <summary>
        ///     Pasting the copied objects to the selected object
        /// </summary>
        public void Paste()
        {
            // Which rung paste runs depends on the selected item. A program pou, sub pou or rung
            // uses the plain paste; a rung drop zone pastes above the selected rung. For any other
            // item type nothing is pasted, and the pou branch is not tried.
            if (CanPaste(CopyType.Rung))
            {
                if (_selectedApplicationItem.Type == ProgramTreeItemType.ProgramPou || _selectedApplicationItem.Type == ProgramTreeItemType.ProgramSubPou || _selectedApplicationItem.Type == ProgramTreeItemType.Rung)
                {
                    PasteRungsCommand.Execute(null);
                }
                else if (_selectedApplicationItem.Type == ProgramTreeItemType.RungDropZone)
                {
                    PasteRungsAboveSelectedRungCommand.Execute(null);
                }
            }
            else
            {
                if (CanPaste(CopyType.Pou))
                {
                    // Over a pou item, pous are inserted above it. Otherwise the first executable
                    // target among mast task, free task, and event or fast task is used, in that
                    // order.
                    if (_selectedApplicationItem.Type == ProgramTreeItemType.ProgramPou ||
                        _selectedApplicationItem.Type == ProgramTreeItemType.PouItem)
                    {
                        PastePousAboveSelectedPouCommand.Execute(null);
                    }
                    else if (PastePousToTaskMastCommand.CanExecute(null))
                    {
                        PastePousToTaskMastCommand.Execute(null);
                    }
                    else
                    {
                        if (PastePousToTaskFreeCommand.CanExecute(null))
                        {
                            PastePousToTaskFreeCommand.Execute(null);
                        }
                        else
                        {
                            if (PastePousToEventOrFastCommand.CanExecute(null))
                            {
                                PastePousToEventOrFastCommand.Execute(null);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     If a paste is allowed
        /// </summary>
        public bool CanPaste()
        {
            // Uses the same active and password-lock checks as CanCopy. Pasting rungs or pous only
            // needs one of the paste commands to be executable.
            return IsActive && !CurrentProject.IsPasswordLocked
                && (CanPaste(CopyType.Rung) || CanPaste(CopyType.Pou));
        }

        /// <summary>
        ///     Check if a paste is allowed by a given CopyType.
        /// </summary>
        /// <param name="type">the copy type</param>
        /// <returns>if the copy is allowed</returns>
        private bool CanPaste(CopyType type)
        {
            var can = false;

            switch (type)
            {
                case CopyType.Rung:
                    // A rung paste is allowed if either rung paste command can run.
                    can = PasteRungsCommand.CanExecute(null) || PasteRungsAboveSelectedRungCommand.CanExecute(null);
                    break;
                    
                case CopyType.Pou:
                    // A pou paste is allowed if any of the four pou paste targets can run.
                    can = PastePousToTaskMastCommand.CanExecute(null) || PastePousToTaskFreeCommand.CanExecute(null) || PastePousToEventOrFastCommand.CanExecute(null) || PastePousAboveSelectedPouCommand.CanExecute(null);
                    break;
                    
            }

            return can;
        }

        /// <summary>
        ///     Gets the highest type which we can copy with
        /// </summary>
        public CopyType GetHighestCopyType
        {
            get
            {
                // Pous are checked before rungs here, whereas Copy tries rungs first. Any
                // selection count other than one, including zero, gives the plural type.
                CopyType type = CopyType.None;
                
                if(CanCopy(CopyType.Pou))
                {
                    type = _selectedPous.Count == 1 ? CopyType.Pou : CopyType.Pous;
                }
                else if (CanCopy(CopyType.Rung))
                {
                    type = _subselectedRungs.Count == 1 ? CopyType.Rung : CopyType.Rungs;
                }
                return type;
            }
        }

        /// <summary>
        ///     Gets the highest type which we can cut with
        /// </summary>
        public CopyType GetHighestCutType
        {
            get
            {
                CopyType type = CopyType.None;

                // Uses the same order and count rule as GetHighestCopyType, but with the cut
                // checks.
                if (CanCut(CopyType.Pou))
                {
                    type = _selectedPous.Count == 1 ? CopyType.Pou : CopyType.Pous;
                }
                else if (CanCut(CopyType.Rung))
                {
                    type = _subselectedRungs.Count == 1 ? CopyType.Rung : CopyType.Rungs;
                }
                return type;
            }
        }

        /// <summary>
        ///     Gets the highest type which we can paste
        /// </summary>
        public CopyType GetHighestPasteType
        {
            get
            {
                CopyType type = CopyType.None;

                if (CanPaste(CopyType.Pou))
                {
                    // A single pou object on the clipboard gives Pou, and a list of one of the
                    // same pou types gives Pous. Any other clipboard type leaves None, even when a
                    // paste is allowed.
                    if (ClipboardHelper<object>.GetClipboardType() == typeof(IlLadderPou) || ClipboardHelper<object>.GetClipboardType() == typeof(GrafcetPou) || ClipboardHelper<object>.GetClipboardType() == typeof(PeriodicPou) || ClipboardHelper<object>.GetClipboardType() == typeof(EventPou) || ClipboardHelper<object>.GetClipboardType() == typeof(FreePou))
                    {
                        type = CopyType.Pou;
                    }
                    else if (ClipboardHelper<object>.GetClipboardType() == typeof(List<IlLadderPou>) || ClipboardHelper<object>.GetClipboardType() == typeof(List<GrafcetPou>) || ClipboardHelper<object>.GetClipboardType() == typeof(List<PeriodicPou>) || ClipboardHelper<object>.GetClipboardType() == typeof(List<EventPou>) || ClipboardHelper<object>.GetClipboardType() == typeof(List<FreePou>))
                    {
                        type = CopyType.Pous;
                    }
                }
                else
                {
                    // Rungs are only considered when no pou paste is possible.
                    if (CanPaste(CopyType.Rung))
                    {
                        if (ClipboardHelper<object>.GetClipboardType() == typeof(RungEntity))
                        {
                            type = CopyType.Rung;
                        }
                        else if (ClipboardHelper<object>.GetClipboardType() == typeof(List<RungEntity>))
                        {
                            type = CopyType.Rungs;
                        }
                    }
                }
                return type;
            }
        }

        #endregion ICopyService Implementation

        #region Command can execute methods

        /// <summary>
        ///     Test if the selected items can support the add new variable command
        /// </summary>
        private bool IsAddNewVariableCommandAvailable()
        {
            // Needs a global variable folder selected in the toolbox tree.
            return _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.GlobalVariableFolder && AddNewWatchListCommandCanExecute();
        }

        /// <summary>
        ///     Test if the selected items can support the add new pou command
        /// </summary>
        private bool IsAddNewPouCommandAvailable()
        {
            // Unlike the LD and Grafcet checks below, this one also allows having no application
            // item selected at all.
            return AddNewPouCommandCanExecute() && (_selectedApplicationItem == null || _selectedApplicationItem.Type == ProgramTreeItemType.ProgramFolder);
        }
        
        /// <summary>
        ///     Test if the add new LD Pou command is available
        /// </summary>
        private bool IsAddNewPouLdCommandAvailable()
        {
            return _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.ProgramFolder && AddNewPouCommandCanExecute();
        }
        
        /// <summary>
        ///     Test if the add new grafcet Pou command is available
        /// </summary>
        private bool IsAddNewPouGrafcetCommandAvailable()
        {
            return _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.ProgramFolder && AddNewGrafcetPouCommandCanExecute();
        }

        /// <summary>
        ///     Test if the add new ST Pou command is available
        /// </summary>
        private bool IsAddNewPouStCommandAvailable()
        {
            // The ST (free) pou is offered only on the task master folder, not on the program
            // folder.
            return _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.TaskMasterFolder && AddNewFreePouCommandCanExecute();
        }

        /// <summary>
        ///     Test if the selected items can support the insert new pou above selected item command
        /// </summary>
        private bool IsInsertNewPouAboveSelectedItemCommandAvailable()
        {
            // Requires management level ExpertIndustrial or higher, exactly one selected pou, and
            // a program pou or pou item selected. The Grafcet pou type is what is tested for
            // insertion above that item.
            if (CurrentProject.ManagementLevel >= JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.LinkedToDevice.Task.ControllerLevel.ExpertIndustrial && _selectedApplicationItem != null && _selectedPous.Count == 1)
            {
                if (_selectedApplicationItem.Type == ProgramTreeItemType.ProgramPou || _selectedApplicationItem.Type == ProgramTreeItemType.PouItem)
                {
                    if (PouCanBeInsertedAboveItem(typeof(GrafcetPou), _selectedApplicationItem))
                    {
                        return AddNewPouCommandCanExecute();
                    }
                }
            }
            return false;
        }

        /// <summary>
        ///     Test if delete selected pou command is available
        /// </summary>
        private bool IsDeleteSelectedPouCommandAvailable()
        {
            // Deletion is offered only when a program pou or pou item is selected.
            if (_selectedApplicationItem != null)
            {
                if (_selectedApplicationItem.Type == ProgramTreeItemType.ProgramPou || _selectedApplicationItem.Type == ProgramTreeItemType.PouItem)
                {
                    return DeleteSelectedPousCommandCanExecute();
                }
            }
            return false;
        }

        /// <summary>
        ///     Test if copy selected pou command is available
        /// </summary>
        private bool IsCopySelectedPouCommandAvailable()
        {
            if (_selectedApplicationItem != null)
            {
                if (_selectedApplicationItem.Type == ProgramTreeItemType.ProgramPou || _selectedApplicationItem.Type == ProgramTreeItemType.PouItem)
                {
                    return CopySelectedPousCommandCanExecute();
                }
            }

            return false;
        }
        
        /// <summary>
        ///     Test if the paste grafcet pou (task mast) command is available
        /// </summary>
        private bool IsPasteGrafcetPouCommandAvailable()
        {
            // Pasting onto the task master folder is refused while the clipboard holds Grafcet
            // content.
            return _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.TaskMasterFolder && PastePousCommandCanExecute() && !GrafcetInClipboard();
        }

        #endregion Command can execute methods
    }
}
