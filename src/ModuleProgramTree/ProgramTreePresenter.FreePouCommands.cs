/*
 * Exposes the program tree's rung clipboard, watch-list and free-POU assignment commands as lazily
 * created RelayCommands. Each command is built on the first read of its property and kept in a
 * backing field, so later reads return the same instance. Most can-execute predicates first check
 * what kind of node _selectedApplicationItem is and then call a further CanExecute check. Free-POU
 * assignment targets either a task-type container node or an event node, and an event node
 * supplies the event address. Assignment and unassignment are refused while the project is
 * password-locked.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Clipboard;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using System;
using System.Linq;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
    {
        /// <summary>
        /// Subscribers are kept in the _textBoxEditionModeHandler delegate field, so any code
        /// raising this event must invoke that field.
        /// </summary>
        public event EventHandler<TextBoxEditionModeEventArgs> TextBoxEditionChanging
        {
            add { _textBoxEditionModeHandler += value; }
            remove { _textBoxEditionModeHandler -= value; }
        }

        public ICommand CutSelectedRungsCommand
        {
            // Cut availability rests entirely on CanCut for the Rung copy type; no test of the
            // selected node's kind is made here, unlike copy.
            get { return _cutSelectedRungsCommand ?? (_cutSelectedRungsCommand = new RelayCommand(CutSelectedRungsCommandExecute, () => CanCut(CopyType.Rung))); }
        }

        public ICommand CopySelectedRungsCommand
        {
            get
            {
                // Copy is offered only when the selected node is a ladder or IL rung; no selection
                // or any other node disables it before CopySelectedRungsCommandCanExecute runs.
                return _copySelectedRungsCommand ?? (_copySelectedRungsCommand = new RelayCommand(CopySelectedRungsCommandExecute, () =>
                {
                    if (_selectedApplicationItem != null)
                    {
                        if (_selectedApplicationItem.Type == ProgramTreeItemType.LadderRung || _selectedApplicationItem.Type == ProgramTreeItemType.IlRung)
                        {
                            return CopySelectedRungsCommandCanExecute();
                        }
                    }
                    return false;
                }));
            }
        }

        public ICommand PasteRungsCommand
        {
            get
            {
                return _pasteRungsCommand ?? (_pasteRungsCommand = new RelayCommand(PasteRungsCommandExecute, () =>
                {
                    // Pasting rungs needs the selected node to be an IL POU, a ladder POU or an
                    // event node, and exactly one POU selected; a multi-POU selection disables it.
                    var node = _selectedApplicationItem as ViewModels.IPouTreeItemViewModel;
                    bool isPouNode = node != null && (node.ProgramTreeItemType == ProgramTreeItemType.IlPou || node.ProgramTreeItemType == ProgramTreeItemType.LadderPou || node.ProgramTreeItemType == ProgramTreeItemType.EventNode);
                    return isPouNode && _selectedPous.Count == 1 && PasteRungsCommandCanExecute();
                }));
            }
        }

        public ICommand PasteRungsAboveSelectedRungCommand
        {
            get
            {
                return _pasteRungsAboveSelectedRungCommand ?? (_pasteRungsAboveSelectedRungCommand = new RelayCommand(PasteRungsAboveSelectedRungCommandExecute, () =>
                {
                    // Limited to ladder rungs (IL rungs are excluded) and to exactly one
                    // sub-selected rung, which is the rung the paste goes above.
                    var node = _selectedApplicationItem as ViewModels.IRungTreeItemViewModel;
                    return node != null && node.ProgramTreeItemType == ProgramTreeItemType.LadderRung && _subselectedRungs.Count == 1 && PasteRungsAboveSelectedRungCommandCanExecute();
                }));
            }
        }
        
        public ICommand AddRungObjectsToWatchList
        {
            get
            {
                return _addRungObjectsToWatchList ?? (_addRungObjectsToWatchList = new RelayCommand(AddRungObjectsToWatchListExecute, AddRungObjectsToWatchListCanExecute));
            }
        }

        public ICommand AssignFreePouCommand
        {
            get
            {
                // Relies on the can-execute check having found a non-null selection. A task
                // container passes null as the event address, an event node passes its own
                // EventAddress, and any other node type does nothing.
                return _assignFreePouCommand ?? (_assignFreePouCommand = new RelayCommand(() =>
                {
                    if (_selectedApplicationItem.Type == ProgramTreeItemType.TaskTypeContainer)
                    {
                        AssignFreePouCommandExecute(null);
                    }
                    else if (_selectedApplicationItem.Type == ProgramTreeItemType.EventNode)
                    {
                        var node = _selectedApplicationItem as EventNodeTreeItemViewModel;
                        if (node != null)
                        {
                            AssignFreePouCommandExecute(node.EventAddress);
                        }
                    }
                }, AssignFreePouCommandCanExecute));
            }
        }

        /// <summary>
        /// True only for a task container, or an event node whose Pou is still null, in both cases
        /// without child nodes and only if AddNewFreePouCommandCanExecute also allows it; an event
        /// node that already has a subroutine carries a Pou and is rejected.
        /// </summary>
        private bool AddNewFreePouToEventOrFastCommandCanExecute()
        {
            return _selectedApplicationItem != null &&
            (_selectedApplicationItem.Type == ProgramTreeItemType.TaskTypeContainer ||
            (_selectedApplicationItem.Type == ProgramTreeItemType.EventNode &&
            _selectedApplicationItem is ViewModels.PouTreeItemViewModel &&
            ((ViewModels.PouTreeItemViewModel) _selectedApplicationItem).Pou == null)) && !_selectedApplicationItem.HasChildren &&
            AddNewFreePouCommandCanExecute();
        }

        /// <summary>
        /// A paste is allowed only onto an empty task container or a childless event node, when
        /// PastePousCommandCanExecute passes and the clipboard holds one of the four listed POU
        /// types; any other clipboard content disables it.
        /// </summary>
        private bool PasteFreePouToEventOrFastCommandCanExecute()
        {
            return _selectedApplicationItem != null &&
                   ((_selectedApplicationItem.Type == ProgramTreeItemType.TaskTypeContainer &&
                    _selectedApplicationItem.Children.Count == 0) ||
                    _selectedApplicationItem.Type == ProgramTreeItemType.EventNode) &&
                   !_selectedApplicationItem.HasChildren && PastePousCommandCanExecute() && 
                   (ClipboardHelper<object>.GetClipboardType() == typeof(IlLadderPou) ||
                   ClipboardHelper<object>.GetClipboardType() == typeof(PeriodicPou) ||
                   ClipboardHelper<object>.GetClipboardType() == typeof(EventPou) ||
                   ClipboardHelper<object>.GetClipboardType() == typeof(FreePou));
        }

        /// <summary>
        /// Uses the same node rules as adding a new free POU, adds a refusal while the project is
        /// password-locked, and then applies the base assignment check.
        /// </summary>
        private bool AssignFreePouCommandCanExecute()
        {
            return _selectedApplicationItem != null && !CurrentProject.IsPasswordLocked &&
             (_selectedApplicationItem.Type == ProgramTreeItemType.TaskTypeContainer ||
             (_selectedApplicationItem.Type == ProgramTreeItemType.EventNode &&
             _selectedApplicationItem is ViewModels.PouTreeItemViewModel &&
             ((ViewModels.PouTreeItemViewModel) _selectedApplicationItem).Pou == null)) && !_selectedApplicationItem.HasChildren &&
             base.AssignFreePouCommandCanExecute();
        }

        public ICommand UnassignFreePouCommand
        {
            get
            {
                // For a task container with at least one child carrying a POU, the first child's
                // POU is unassigned and the method returns; otherwise the selected node's own POU
                // is used. The POU goes through an as-cast to Subroutine, so a POU of another type
                // arrives as null.
                return _unassignFreePouCommand ?? (_unassignFreePouCommand = new RelayCommand(() =>
                {
                    if (_selectedApplicationItem.Type == ProgramTreeItemType.TaskTypeContainer &&
                        _selectedApplicationItem.Children.Any(c => c is ViewModels.IPouTreeItemViewModel && ((ViewModels.IPouTreeItemViewModel)c).Pou != null))
                    {
                        ViewModels.IPouTreeItemViewModel firstChildViewModel = _selectedApplicationItem.Children.First() as ViewModels.IPouTreeItemViewModel;
                        if (firstChildViewModel != null)
                        {
                            UnassignFreePouCommandExecute(firstChildViewModel.Pou as Subroutine);
                        }
                        return;
                    }

                    ViewModels.IPouTreeItemViewModel pouTreeItemViewModel = _selectedApplicationItem as ViewModels.IPouTreeItemViewModel;
                    if (pouTreeItemViewModel != null)
                    {
                        UnassignFreePouCommandExecute(pouTreeItemViewModel.Pou as Subroutine);
                    }
                }, UnassignFreePouCommandCanExecute));
            }
        }

        /// <summary>
        /// Evaluates two cases: a task container with a POU-carrying child that passes the
        /// fast-task check, or an event node whose Pou is set and that passes the event check.
        /// Either one is enough, but neither applies while the project is password-locked.
        /// </summary>
        private bool UnassignFreePouCommandCanExecute()
        {
            bool isRemovePouFromFastTaskExecuted = _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.TaskTypeContainer
                && _selectedApplicationItem.Children.Any(c => c is ViewModels.IPouTreeItemViewModel && ((ViewModels.IPouTreeItemViewModel)c).Pou != null)
                && UnassignFreePouCommandForFastTaskCanExecute();

            bool isRemovePouFromEventExecuted = _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.EventNode &&
                                                UnassignFreePouCommandForEventCanExecute() && _selectedApplicationItem is ViewModels.PouTreeItemViewModel &&
                                                ((ViewModels.PouTreeItemViewModel) _selectedApplicationItem).Pou != null;

            return (!CurrentProject.IsPasswordLocked && (isRemovePouFromFastTaskExecuted || isRemovePouFromEventExecuted));
        }
    }
}
