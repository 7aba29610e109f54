/*
 * Extends selection in the program tree, either by toggling or by Shift range selection, for POU
 * nodes and for rung nodes. It works on the program controller's selected POU controllers or on a
 * ladder controller's selected rungs. Range selection fills the selected collection directly while
 * its change handler is detached, then makes one final select call for the clicked item. A click
 * that cannot extend the current selection becomes a plain SelectedApplicationItem assignment.
 * Helpers refresh clipboard bindings, focus the tree matching the active tab, react to external
 * view changes and map a POU controller to its tree node.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Practices.Prism;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.Converters;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
    {

        #region Commands

        #region MultiselectItemCommand
        /// <summary>
        /// Only Program and SubProgram nodes take part; other types are ignored. To extend the
        /// selection, the current selection (the anchor) must share the clicked item's parent and
        /// node type and hold a POU of the same runtime type; otherwise the click is a plain single
        /// selection.
        /// </summary>
        public void MultiselectItem(PouTreeItemViewModel item, bool isShiftSelect)
        {
            if (item.Type == ProgramTreeItemType.Program || item.Type == ProgramTreeItemType.SubProgram)
            {
                if (_selectedApplicationItem.Parent == item.Parent && _selectedApplicationItem.Type == item.Type)
                {
                    var selectedItemPou = _selectedApplicationItem as PouTreeItemViewModel;
                    if (selectedItemPou != null && selectedItemPou.Pou != null)
                    {
                        if (selectedItemPou.Pou.GetType() == item.Pou.GetType())
                        {
                            if (isShiftSelect)
                            {
                                // Positions within the shared parent's Children set the direction
                                // and bounds of the range.
                                var selectedPouIndex = selectedItemPou.Parent.Children.IndexOf(selectedItemPou);
                                var newPouIndex = item.Parent.Children.IndexOf(item);

                                var pouController = _programController.GetPouController(item.Pou.Id);
                                // The handler is detached during the bulk add so the tree does not
                                // react to each inserted controller, and it is reattached
                                // afterwards.
                                _programController.SelectedPouControllers.CollectionChanged -= OnProgramControllerSelectedPousCollectionChanged;
                                // If the anchor comes first, indices from the anchor up to, but
                                // not including, the clicked one are added in ascending order:
                                // anchor 2 and click 5 add 2, 3 and 4. Otherwise anchor 5 and
                                // click 2 add 5, 4 and 3 in descending order. Only POUs of the
                                // _selectedPou type that are not already selected are added.
                                if (selectedPouIndex < newPouIndex)
                                {
                                    _programController.SelectedPouControllers.AddRange(
                                        selectedItemPou.Parent.Children.Select(p => p as PouTreeItemViewModel)
                                        .Where(p => selectedItemPou.Parent.Children.IndexOf(p) >= selectedPouIndex
                                                    && selectedItemPou.Parent.Children.IndexOf(p) < newPouIndex
                                                    && p.Pou.GetType() == _selectedPou.Pou.GetType()
                                                    && !_programController.SelectedPouControllers.Contains(p.PouController))
                                        .OrderBy(p => selectedItemPou.Parent.Children.IndexOf(p)).Select(p => _programController.GetPouController(p.Pou.Id)));
                                }
                                else
                                {
                                    _programController.SelectedPouControllers.AddRange(
                                        selectedItemPou.Parent.Children.Select(p => p as PouTreeItemViewModel)
                                        .Where(p => selectedItemPou.Parent.Children.IndexOf(p) <= selectedPouIndex
                                                    && selectedItemPou.Parent.Children.IndexOf(p) > newPouIndex
                                                    && p.Pou.GetType() == _selectedPou.Pou.GetType()
                                                    && !_programController.SelectedPouControllers.Contains(p.PouController))
                                        .OrderByDescending(p => selectedItemPou.Parent.Children.IndexOf(p)).Select(p => _programController.GetPouController(p.Pou.Id)));
                                }
                                _programController.SelectedPouControllers.CollectionChanged += OnProgramControllerSelectedPousCollectionChanged;

                                // Called after the handler is reattached, so any change SelectPou
                                // makes to SelectedPouControllers is handled as usual.
                                _programController.SelectPou(pouController, true);
                            }
                            else
                            {
                                // Without Shift, the clicked POU's controller is toggled in or out
                                // of the current selection.
                                _programController.ToggleSelectionOnPou(item.PouController);
                            }
                        }
                        else
                        {
                            SelectedApplicationItem = item;
                        }
                    }
                    else
                    {
                        SelectedApplicationItem = item;
                    }
                }
                else
                {
                    SelectedApplicationItem = item;
                }
            }
        }
        #endregion

        #region MultiselectItemCommand
        /// <summary>
        /// Works only when the selected POU controller is an IL/ladder controller; otherwise the
        /// click is ignored. The selected rung must belong to the same POU controller as the
        /// clicked rung, or the click becomes a plain selection.
        /// </summary>
        public void MultiselectItem(RungTreeItemViewModel item, bool isShiftSelect)
        {
            if (item.Type == ProgramTreeItemType.Rung)
            {
                var pouController = _programController.SelectedPouController as IlLadderController;
                if (pouController != null)
                {
                    if (pouController.SelectedRung != null && pouController.SelectedRung.PouController != null && pouController.SelectedRung.PouController == item.PouController)
                    {
                        if (isShiftSelect)
                        {
                            var newRung = pouController.GetRungController(item.Id);
                            pouController.SelectedRungs.CollectionChanged -= OnIlLadderControllerSelectedRungsCollectionChanged;
                            // Bounds come from the RungIndex of the anchor _selectedRung and of
                            // the clicked rung, not from tree positions. Anchor 1 and click 4 add
                            // rungs 1, 2 and 3 in ascending order; anchor 4 and click 1 add 4, 3
                            // and 2 in descending order. Rungs that are already selected are
                            // skipped.
                            if (_selectedRung.Entity.RungIndex < newRung.Entity.RungIndex)
                            {
                                pouController.SelectedRungs.AddRange(
                                    pouController.Rungs.Where(r => r.Entity.RungIndex >= _selectedRung.Entity.RungIndex
                                                                && r.Entity.RungIndex < newRung.Entity.RungIndex && !pouController.SelectedRungs.Contains(r))
                                    .OrderBy(r => r.Entity.RungIndex));
                            }
                            else
                            {
                                pouController.SelectedRungs.AddRange(
                                pouController.Rungs.Where(r => r.Entity.RungIndex <= _selectedRung.Entity.RungIndex
                                                                && r.Entity.RungIndex > newRung.Entity.RungIndex && !pouController.SelectedRungs.Contains(r))
                                .OrderByDescending(r => r.Entity.RungIndex));
                            }
                            pouController.SelectedRungs.CollectionChanged += OnIlLadderControllerSelectedRungsCollectionChanged;

                            // The clicked rung is selected last through SelectRung, once the
                            // handler is back.
                            pouController.SelectRung(newRung, false, true);
                        }
                        else
                        {
                            // Without Shift, the clicked rung is toggled in or out of the selected
                            // rungs.
                            pouController.ToggleSelectionOnRung(pouController.GetRungController(item.Id));
                        }
                    }
                    else
                    {
                        SelectedApplicationItem = item;
                    }
                }
            }
        }
        #endregion

        #endregion

        #region Private Methods
        /// <summary>
        /// Raises change notifications for the four clipboard-related property names so that
        /// bindings read them again.
        /// </summary>
        public void RefreshClipboardTypes()
        {
            RaisePropertyChanged("GetHighestCopyType");
            RaisePropertyChanged("GetHighestCutType");
            RaisePropertyChanged("GetHighestPasteType");
            RaisePropertyChanged("GrafcetPouInClipboard");
        }

        /// <summary>
        /// Focus follows the active tab: the application tree when the Application tab has a
        /// selection, the toolbox tree when the Toolbox tab has one, and nothing otherwise. When
        /// raiseEvent is true, the selected node's type and name are published.
        /// </summary>
        private void RefreshSelectedTreeItem(bool raiseEvent)
        {
            if (TabItemType == TabItemTypeEnum.Application && _selectedApplicationItem != null)
            {
                AttachedView.SetFocusInApplicationTreeView();

                if (raiseEvent)
                    PresenterHelper.Publish<ProgramTreeSelectionChangeEvent, ProgramTreeSelectionChangeEventArgs>(new ProgramTreeSelectionChangeEventArgs { ProgramTreeItemType = _selectedApplicationItem.Type, TreeItemName = _selectedApplicationItem.Name });
            }
            else if (TabItemType == TabItemTypeEnum.Toolbox && _selectedToolboxItem != null)
            {
                AttachedView.SetFocusInToolTreeView();

                if (raiseEvent)
                    PresenterHelper.Publish<ProgramTreeSelectionChangeEvent, ProgramTreeSelectionChangeEventArgs>(new ProgramTreeSelectionChangeEventArgs { ProgramTreeItemType = _selectedToolboxItem.Type, TreeItemName = _selectedToolboxItem.Name });
            }
        }

        /// <summary>
        /// The tab is derived from the item type and announced, then focus is refreshed without
        /// publishing again. The node found for that type is then selected and scrolled into view.
        /// _lockPublishTreeSelection takes OpenAssistant only for nodes that have a parent, so root
        /// nodes leave it as it was.
        /// </summary>
        private void OnViewChanged(ProgramTreeSelectionChangeEventArgs eventArgs)
        {
            _tabItemType = ProgramTreeItemTypeToTabItemType.ProgramTreeItemToTabItem(eventArgs.ProgramTreeItemType);
            RaisePropertyChanged("TabItemType");

            RefreshSelectedTreeItem(false);

            var item = FindNodeWithType(eventArgs.ProgramTreeItemType);
            if (item != null)
            {
                if (item.Parent != null)
                    _lockPublishTreeSelection = eventArgs.OpenAssistant;

                SelectNodeAndEnsureVisible(item);
            }
        }

        /// <summary>
        /// A transition controller has no POU node of its own, so it resolves to the Transition
        /// child of its grafcet's node, which may be null. Only when the grafcet node itself is not
        /// found does it fall back to a lookup by the transition's own POU id.
        /// </summary>
        private ITreeNodeViewModel GetSelectedPouNodeByPouController(PouController pouController)
        {
            var transitionController = pouController as TransitionPouController;
            if (transitionController != null)
            {
                var selectedPouNode = GetSelectedPouNodeByPouId(((StepPouController)transitionController).GrafcetController.Pou.Id);

                if (selectedPouNode != null)
                {
                    return selectedPouNode.Children.FirstOrDefault(c => c.Type == ProgramTreeItemType.Transition);
                }
            }

            return GetSelectedPouNodeByPouId(pouController.Pou.Id);
        }

        #endregion
    }
}
