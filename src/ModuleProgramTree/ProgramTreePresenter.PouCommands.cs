/*
 * Exposes the program tree's POU, rung, rename, paste and move commands as lazily created
 * RelayCommand instances cached in fields, so each property returns the same command object after
 * its first read. Each CanExecute predicate first checks the selected tree node's kind, its parent
 * task and how many POUs or rungs are selected, then defers to the presenter's shared CanExecute
 * methods. Execute delegates turn the selection into a target list and position, such as the
 * selected POU's index in the mast or free POU list, or an event address, and hand them to the
 * program controller. Grafcet insertion and pasting also need ControllerLevel.ExpertIndustrial or
 * above and a position accepted by PouCanBeInsertedAboveItem.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.LinkedToDevice.Task;
using System.Linq.Expressions;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ReservedWordsChecker;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
    {
        #region project items commands

        /// <summary>
        /// Gets the add new pou command.
        /// </summary>
        /// <value>The add new pou command.</value>
        public ICommand AddNewPouCommand
        {
            get
            {
                if (_addNewPouCommand == null)
                {
                    // The lambda reads _selectedApplicationItem each time it runs, so the command
                    // follows selection changes without being rebuilt.
                    _addNewPouCommand = new RelayCommand(AddNewPouCommandExecute,
                                                         () =>
                                                         AddNewPouCommandCanExecute() &&
                                                         (_selectedApplicationItem == null ||
                                                          (_selectedApplicationItem.Type == ProgramTreeItemType.ProjectApplication)));
                }
                return _addNewPouCommand;
            }
        }

        /// <summary>
        /// Runs the same action as AddNewPouCommand, but is enabled only while the project
        /// application node is selected, not when the selection is empty.
        /// </summary>
        public ICommand AddPouToTaskMastCommand
        {
            get
            {
                if (_addPouToTaskMastCommand == null)
                {
                    _addPouToTaskMastCommand = new RelayCommand(AddNewPouCommandExecute,
                                                                () =>
                                                                _selectedApplicationItem != null
                                                                && _selectedApplicationItem.Type == ProgramTreeItemType.ProjectApplication &&
                                                                AddNewPouCommandCanExecute());
                }
                return _addPouToTaskMastCommand;
            }
        }

        /// <summary>
        /// Gets the add grafcet pou command.
        /// </summary>
        /// <value>AddGrafcetPouCommand.</value>
        public ICommand AddGrafcetPouCommand
        {
            get
            {
                if (_addGrafcetPouCommand == null)
                {
                    _addGrafcetPouCommand = new RelayCommand(AddNewGrafcetPouCommandExecute,
                                                             () =>
                                                             _selectedApplicationItem != null
                                                             && _selectedApplicationItem.Type == ProgramTreeItemType.ProjectApplication &&
                                                             AddNewGrafcetPouCommandCanExecute());
                }
                return _addGrafcetPouCommand;
            }
        }

        /// <summary>
        /// Gets the add pou to task free command.
        /// </summary>
        /// <value>The add pou to task free command.</value>
        public ICommand AddPouToTaskFreeCommand
        {
            get
            {
                if (_addPouToTaskFreeCommand == null)
                {
                    _addPouToTaskFreeCommand = new RelayCommand(AddNewFreePouCommandExecute,
                                                                () =>
                                                                _selectedApplicationItem != null
                                                                && _selectedApplicationItem.Type == ProgramTreeItemType.FreeTask &&
                                                                AddNewFreePouCommandCanExecute());
                }
                return _addPouToTaskFreeCommand;
            }
        }

        /// <summary>
        /// The predicate does not look at the selected node's type, so the execute delegate checks
        /// it and does nothing for nodes other than event or fast tasks.
        /// </summary>
        public ICommand AddPouToEventOrFastCommand
        {
            get
            {
                if (_addPouToEventOrFastCommand == null)
                {
                    _addPouToEventOrFastCommand = new RelayCommand(() =>
                        {
                            if (_selectedApplicationItem.Type == ProgramTreeItemType.EventTask
                                || _selectedApplicationItem.Type == ProgramTreeItemType.FastTask)
                            {
                                // A fast task node, or any node that is not an
                                // EventNodeTreeItemViewModel, yields a null address; the second
                                // argument is true only for the fast task.
                                string eventAddress = (_selectedApplicationItem as EventNodeTreeItemViewModel)?.EventAddress;
                                AddNewFreePouToEventOrFastCommandExecute(eventAddress,
                                                                         _selectedApplicationItem.Type ==
                                                                         ProgramTreeItemType.FastTask);
                            }
                        },
                                                                   AddNewFreePouToEventOrFastCommandCanExecute);
                }
                return _addPouToEventOrFastCommand;
            }
        }

        /// <summary>
        /// Inserts a new POU above the single selected POU or grafcet step, in the task that holds
        /// it.
        /// </summary>
        public ICommand InsertPouCommand
        {
            get
            {
                if (_insertPouCommand == null)
                {
                    _insertPouCommand = new RelayCommand(InsertPouCommandExecute,
                                                         () =>
                                                         {
                                                             // Exactly one POU must be selected, so the insert
                                                             // position has a single source.
                                                             if (_selectedApplicationItem != null && _selectedPous.Count == 1)
                                                             {
                                                                 if (_selectedApplicationItem.Type == ProgramTreeItemType.Pou ||
                                                                    _selectedApplicationItem.Type == ProgramTreeItemType.GrafcetStep)
                                                                 {
                                                                     // Free and event task parents need only the free POU
                                                                     // rule. A project application parent also needs
                                                                     // PouCanBeInsertedAboveItem to accept an IL/LD POU
                                                                     // above the node, plus the mast POU rule.
                                                                     if ((_selectedApplicationItem.Parent.Type == ProgramTreeItemType.FreeTask &&
                                                                         AddNewFreePouCommandCanExecute())
                                                                         || (_selectedApplicationItem.Parent.Type == ProgramTreeItemType.ProjectApplication &&
                                                                             PouCanBeInsertedAboveItem(typeof(IlLadderPou), _selectedApplicationItem) &&
                                                                             AddNewPouCommandCanExecute())
                                                                         ||
                                                                         (_selectedApplicationItem.Parent.Type ==
                                                                          ProgramTreeItemType.EventTask &&
                                                                          AddNewFreePouCommandCanExecute()))
                                                                     {
                                                                         return true;
                                                                     }
                                                                 }
                                                             }
                                                             return false;
                                                         });
                }

                return _insertPouCommand;
            }
        }

        /// <summary>
        /// Relies on InsertPouCommand's predicate having accepted the selection: the switch reads
        /// the selected node's parent without a null check, and parents of other types do nothing.
        /// </summary>
        public void InsertPouCommandExecute()
        {
            switch (_selectedApplicationItem.Parent.Type)
            {
                case ProgramTreeItemType.ProjectApplication:
                    {
                        // The position comes from the program controller's selected POU rather
                        // than from the tree node; its index in MastPous is passed as the insert
                        // position.
                        var pou = _programController.SelectedPouController.Pou;
                       _programController.AddNewMastPou(CurrentProject.SoftwareConfiguration.MastPous.IndexOf(pou));
                        break;
                    }
                case ProgramTreeItemType.FreeTask:
                    {
                        // The cast yields null when the selected POU is not a FreePou, and that
                        // null is then what IndexOf looks up.
                        var pou = _programController.SelectedPouController.Pou as FreePou;
                        _programController.AddNewFreePou(CurrentProject.SoftwareConfiguration.FreePous.IndexOf(pou));
                        break;
                    }
                case ProgramTreeItemType.EventTask:
                    {
                        // The event address is read from the parent event node, and false marks
                        // the target as an event rather than the fast task.
                        string eventAddress = (_selectedApplicationItem.Parent as EventNodeTreeItemViewModel)?.EventAddress;
                        AddNewFreePouToEventOrFastCommandExecute(eventAddress, false);
                        break;
                    }
            }
        }

        /// <summary>
        /// Gets the insert grafcet command.
        /// </summary>
        /// <value>InsertGrafcetCommand.</value>
        public ICommand InsertGrafcetCommand
        {
            get
            {
                if (_insertGrafcetCommand == null)
                {
                    _insertGrafcetCommand = new RelayCommand(InsertGrafcetCommandExecute, () =>
                      {
                          if (CurrentProject.ManagementLevel >= ControllerLevel.ExpertIndustrial)
                          {
                              if (_selectedApplicationItem != null && _selectedPous.Count == 1)
                              {
                                  if (_selectedApplicationItem.Type == ProgramTreeItemType.Pou ||
                                      _selectedApplicationItem.Type == ProgramTreeItemType.GrafcetStep)
                                  {
                                      if (PouCanBeInsertedAboveItem(typeof(GrafcetPou), _selectedApplicationItem))
                                      {
                                          return AddNewPouCommandCanExecute();
                                      }
                                  }
                              }
                          }
                          return false;
                      });
                }
                return _insertGrafcetCommand;
            }
        }

        /// <summary>
        /// Gets the move selected items up command.
        /// </summary>
        /// <value>The move selected items up command.</value>
        public ICommand MoveSelectedItemsUpCommand
        {
            // Shares its execute and predicate pair with the down command; -1 moves the selection
            // up one place.
            get { return _moveSelectedItemsUpCommand ?? (_moveSelectedItemsUpCommand = new RelayCommand(() => MoveSelectedItemsCommandExecute(-1), () => MoveSelectedItemsCommandCanExecute(-1))); }
        }

        /// <summary>
        /// Gets the move selected items down command.
        /// </summary>
        /// <value>The move selected items down command.</value>
        public ICommand MoveSelectedItemsDownCommand
        {
            // +1 moves the selection down one place.
            get { return _moveSelectedItemsDownCommand ?? (_moveSelectedItemsDownCommand = new RelayCommand(() => MoveSelectedItemsCommandExecute(1), () => MoveSelectedItemsCommandCanExecute(1))); }
        }

        public ICommand RenamePouCommand
        {
            get
            {
                if (_renamePouCommand == null)
                {
                    _renamePouCommand = new RelayCommand(() => { _selectedApplicationItem.RenamingMode = true; },
                        () =>
                        {
                            // A null selection or a non-POU node fails this cast and disables the
                            // command; otherwise only POU, grafcet step, grafcet transition and
                            // event task nodes that carry a Pou qualify, and only with exactly one
                            // POU selected.
                            var pouObject = _selectedApplicationItem as IPouTreeItemViewModel;
                            if (pouObject != null)
                            {
                                if ((pouObject.ProgramTreeItemType == ProgramTreeItemType.Pou
                                     || pouObject.ProgramTreeItemType == ProgramTreeItemType.GrafcetStep
                                     || pouObject.ProgramTreeItemType == ProgramTreeItemType.GrafcetTransition
                                     || pouObject.ProgramTreeItemType == ProgramTreeItemType.EventTask)
                                    && pouObject.Pou != null
                                    && _selectedPous.Count == 1)
                                {
                                    return RenamePouCommandCommandCanExecute();
                                }
                            }
                            return false;
                        });
                }

                return _renamePouCommand;
            }
        }

        public ICommand CutSelectedPousCommand
        {
            // Enablement comes entirely from CanCut for the POU copy type; the selected node's
            // type is not checked here.
            get { return _cutSelectedPousCommand ?? (_cutSelectedPousCommand = new RelayCommand(CutSelectedPousCommandExecute, () => CanCut(CopyType.Pou))); }
        } 

        public ICommand DeleteSelectedPousCommand
        {
            get
            {
                if (_deleteSelectedPousCommand == null)
                {
                    // Delete accepts only POU and grafcet step nodes; any other selection, or
                    // none, disables it.
                    _deleteSelectedPousCommand = new RelayCommand(DeleteSelectedPousCommandExecute, () =>
                    {
                        if (_selectedApplicationItem != null)
                        {
                            if (_selectedApplicationItem.Type == ProgramTreeItemType.Pou ||
                                _selectedApplicationItem.Type == ProgramTreeItemType.GrafcetStep)
                                                   return DeleteSelectedPousCommandCanExecute();
                        }
                        return false;
                    });
                }
                return _deleteSelectedPousCommand;
            }
        }

        public ICommand CopySelectedPousCommand
        {
            get
            {
                if (_copySelectedPousCommand == null)
                {
                    _copySelectedPousCommand = new RelayCommand(CopySelectedPousCommandExecute,
                                                                () =>
                                                                {
                        // Copy uses the same node-type gate as delete before asking
                        // CopySelectedPousCommandCanExecute.
                        if (_selectedApplicationItem != null)
                        {
                            if (_selectedApplicationItem.Type == ProgramTreeItemType.Pou ||
                                _selectedApplicationItem.Type == ProgramTreeItemType.GrafcetStep)
                               return CopySelectedPousCommandCanExecute();
                        }
                        return false;
                    });
                }
                return _copySelectedPousCommand;
            }
        }

        public ICommand PastePousAboveSelectedPouCommand
        {
            get
            {
                if (_pastePousAboveSelectedPouCommand == null)
                {
                    _pastePousAboveSelectedPouCommand = new RelayCommand(PastePousAboveSelectedPouCommandExecute,
                      () =>
                      {
                          // Beyond one selected POU or grafcet step and
                          // PastePousCommandCanExecute, the parent decides. Free and periodic
                          // tasks refuse grafcet clipboard content. The project application
                          // accepts grafcet content only from ControllerLevel.ExpertIndustrial
                          // with a legal grafcet position, and other content only where an IL/LD
                          // POU may go.
                          if (_selectedApplicationItem != null && _selectedPous.Count == 1)
                          {
                              if (_selectedApplicationItem.Type == ProgramTreeItemType.Pou ||
                                  _selectedApplicationItem.Type == ProgramTreeItemType.GrafcetStep)
                              {
                                  if (PastePousCommandCanExecute() && ((_selectedApplicationItem.Parent.Type == ProgramTreeItemType.FreeTask && !GrafcetInClipboard())
                                       ||
                                       (_selectedApplicationItem.Parent.Type ==
                                        ProgramTreeItemType.PeriodicTask && !GrafcetInClipboard())
                                       || (_selectedApplicationItem.Parent.Type == ProgramTreeItemType.ProjectApplication &&
                                           ((CurrentProject.ManagementLevel >= ControllerLevel.ExpertIndustrial &&
                                            GrafcetInClipboard() &&
                                            PouCanBeInsertedAboveItem(typeof (GrafcetPou), _selectedApplicationItem))
                                            ||
                                            (!GrafcetInClipboard() && PouCanBeInsertedAboveItem(typeof(IlLadderPou),
                                                                                                _selectedApplicationItem))))))
                                  {
                                      return true;
                                  }
                              }
                          }
                          return false;
                      });
                }
                return _pastePousAboveSelectedPouCommand;
            }
        }
        /// <summary>
        /// For mast and free parents, nothing happens unless the selected node is a POU node; the
        /// paste position is the index of the program controller's selected POU in MastPous or
        /// FreePous.
        /// </summary>
        public void PastePousAboveSelectedPouCommandExecute()
        {
            // we need to differentiate ilLedder pous pasted in Task Freettask or event 
            IPouTreeItemViewModel pouObject = _selectedApplicationItem as IPouTreeItemViewModel;
            switch (_selectedApplicationItem.Parent.Type)
            {
                case ProgramTreeItemType.ProjectApplication:
                    {
                        if (pouObject == null) return;

                        var pou = _programController.SelectedPouController.Pou;
                        _programController.PastePousToMast(CurrentProject.SoftwareConfiguration.MastPous.IndexOf(pou));
                        break;
                    }
                case ProgramTreeItemType.FreeTask:
                    {
                        if (pouObject == null) return;

                        var pou = _programController.SelectedPouController.Pou as FreePou;
                        _programController.PastePousToFree(CurrentProject.SoftwareConfiguration.FreePous.IndexOf(pou));
                        break;
                    }
                case ProgramTreeItemType.EventTask:
                    {
                        // pouObject is the selected node itself, cast to
                        // EventNodeTreeItemViewModel; when it is not one, the address is null.
                        var eventController = pouObject as EventNodeTreeItemViewModel;
                        string eventAddress = eventController?.EventAddress;
                        // Passes the POU's own PouIndex as the position, or -1 when the selected
                        // node is not a POU node.
                        int index = pouObject != null ? pouObject.Pou.PouIndex : -1;
                        _programController.PastePousToEvent(eventAddress, index);
                        break;
                    }
            }
        }

        public ICommand PastePousToTaskFreeCommand
        {
            get
            {
                if (_pasteFreePousCommand == null)
                {
                    // Enabled only for the free task node, when a paste is allowed and the
                    // clipboard holds no grafcet content.
                    _pasteFreePousCommand = new RelayCommand(PastePousCommandToTaskFreeExecute, () => _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.FreeTask && PastePousCommandCanExecute() && !GrafcetInClipboard());
                }
                return _pasteFreePousCommand;
            }
        }

        public ICommand PastePousToTaskMastCommand
        {
            get
            {
                // Grafcet content needs ControllerLevel.ExpertIndustrial or above; other content
                // needs only the project application node selected and PastePousCommandCanExecute.
                return _pastePousToMastCommand ?? (_pastePousToMastCommand = new RelayCommand(PastePousCommandToMastExecute,
                         () => _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.ProjectApplication && 
                               ((GrafcetInClipboard() && CurrentProject.ManagementLevel >= ControllerLevel.ExpertIndustrial) || !GrafcetInClipboard()) && PastePousCommandCanExecute()));
            }
        }

        public ICommand PastePousToEventOrFastCommand
        {
            get
            {
                if (_pastePousToEventOrFastCommand == null)
                {
                    // The two type checks exclude each other, so at most one paste runs; other
                    // node types do nothing.
                    _pastePousToEventOrFastCommand = new RelayCommand(() =>
                        {
                            if (_selectedApplicationItem.Type == ProgramTreeItemType.FastTask)
                            {
                                PastePousToFastCommandExecute();
                            }
                            if (_selectedApplicationItem.Type == ProgramTreeItemType.EventTask)
                            {
                                string eventAddress = (_selectedApplicationItem as EventNodeTreeItemViewModel)?.EventAddress;
                                PastePousToEventCommandExecute(eventAddress);
                            }
                        },
                                                                     PasteFreePouToEventOrFastCommandCanExecute);
                }
                return _pastePousToEventOrFastCommand;
            }
        }

        #endregion

        #region test code

        public ICommand SwitchTestCommand
        {
            get
            {
                if (_switchTestCommand == null)
                {
                    _switchTestCommand = new RelayCommand(SwitchTestCommandExecute, SwitchTestCommandCanExecute);
                }
                return _switchTestCommand;
            }
        }

        /// <summary>
        /// Enabled only when the first mast POU is an IL/LD POU holding at least two rung entities,
        /// so both positions used by the move exist.
        /// </summary>
        private bool SwitchTestCommandCanExecute()
        {
            var pouIL = CurrentProject.SoftwareConfiguration.MastPous.FirstOrDefault() as IlLadderPou;
            if (pouIL != null && pouIL.RungEntities.Count >= 2)
            {
                return true;
            }
            return false;
        }

        private void SwitchTestCommandExecute()
        {
            var pouIL = CurrentProject.SoftwareConfiguration.MastPous.FirstOrDefault() as IlLadderPou;
            if (pouIL != null)
            {
                // Moves the rung entity at position 0 to position 1, directly on the entity
                // collection rather than through the program controller.
                pouIL.RungEntities.Move(0, 1);
            }  
        }

        #endregion

        #region IL/LD commands

        public ICommand AddNewRungCommand
        {
            get
            {
                if (_addNewRungCommand == null)
                {
                    // Adding a rung needs a POU, grafcet transition or event task node; grafcet
                    // steps and rung nodes do not qualify.
                    _addNewRungCommand = new RelayCommand(AddNewRungCommandExecute, () =>
                    {
                        var pouObject = _selectedApplicationItem as IPouTreeItemViewModel;
                        if (pouObject != null)
                        {
                            if (pouObject.ProgramTreeItemType == ProgramTreeItemType.Pou
                                || pouObject.ProgramTreeItemType == ProgramTreeItemType.GrafcetTransition
                                || pouObject.ProgramTreeItemType == ProgramTreeItemType.EventTask)
                            {
                                return AddNewRungCommandCanExecute();
                            }
                        }
                        return false;
                    });
                }
                return _addNewRungCommand;
            }
        }

        public ICommand DeleteSelectedRungsCommand
        {
            get
            {
                if (_deleteSelectedRungsCommand == null)
                {
                    // Enabled only when a rung node is selected and
                    // DeleteSelectedRungsCommandCanExecute agrees.
                    _deleteSelectedRungsCommand = new RelayCommand(DeleteSelectedRungsCommandExecute,
                      () =>
                      {
                          return _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.Rung &&
                                 DeleteSelectedRungsCommandCanExecute();
                      });
                }
                return _deleteSelectedRungsCommand;
            }
        }

        public ICommand InsertRungCommand
        {
            get
            {
                if (_insertRungCommand == null)
                {
                    _insertRungCommand = new RelayCommand(InsertRungCommandExecute,
                         () =>
                         {
                             // Insertion needs a rung node and exactly one sub-selected rung,
                             // which fixes the insert position.
                             var pouObject = _selectedApplicationItem as IRungTreeItemViewModel;
                             return pouObject != null && _subselectedRungs.Count == 1 &&
                                  pouObject.ProgramTreeItemType == ProgramTreeItemType.Rung && InsertRungCommandCanExecute();
                         });
                }
                return _insertRungCommand;
            }
        }

        #endregion

        #region rename commands

        public ICommand RenameRungCommand
        {
            get
            {
                // Renaming applies to a rung with exactly one sub-selected rung, or to a rung
                // comment regardless of sub-selection, and only while the project is not protected
                // and not connected. Execution only turns on in-place renaming of the selected
                // node.
                return _renameRungCommand ?? (_renameRungCommand = new RelayCommand(() => { _selectedApplicationItem.RenamingMode = true; },
                    () =>
                    {
                        if (_selectedApplicationItem != null)
                        {
                            if ((_selectedApplicationItem.Type == ProgramTreeItemType.Rung && _subselectedRungs.Count == 1)
                                 || _selectedApplicationItem.Type == ProgramTreeItemType.RungComment)
                            {
                                if (IsNotProtected)
                                {
                                    return !ApplicationContext.IsConnected;
                                }
                            }

                        }
                        return false;
                    }));
            }
        }

        #endregion
    }
}
