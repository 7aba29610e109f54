/*
 * Keeps the program tree's node flags (selected, subselected, expanded, editable) in step with
 * selections and state held by the program controller, the application context and the project's
 * hardware. A change of selected POU detaches the handlers from the old IL/ladder controller,
 * clears the presenter's own selection fields, and then runs the POU update before the rung
 * update, so a selected rung ends up as SelectedApplicationItem. Subselection updates clear the
 * old set before marking the new one, then recompute clipboard types. Hardware handlers stay
 * attached to each high-speed counter, threshold and digital input as items come and go, and each
 * change rebuilds the event tree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
    {
        #region methods
        /// <summary>
        /// Only "SelectedPouController" is handled. The old POU and rung are captured before the
        /// fields are cleared, because the node updates at the end need them to deselect the old
        /// nodes.
        /// </summary>
        private void ProgramControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedPouController")
            {
                var oldPou = _selectedPou;
                var newPou = _programController.SelectedPouController;
                var oldRung = _selectedRung;
                RungController newRung = null;

                // Only an IL/ladder POU gets its handlers detached here, so its later rung changes
                // no longer reach this presenter; any other POU kind skips this step.
                var ilLadderController = _selectedPou as IlLadderController;
                if (ilLadderController != null)
                {
                    ilLadderController.PropertyChanged -= OnIlLadderControllerPropertyChanged;
                    ilLadderController.SelectedRungs.CollectionChanged -= OnIlLadderControllerSelectedRungsCollectionChanged;
                }

                // Cleared before the new POU is looked at, so when the new POU is null the
                // presenter holds no selection at all.
                _subselectedRungs.Clear();
                _selectedRung = null;
                _selectedPou = null;

                if (newPou != null)
                {
                    var ilLadder = newPou as IlLadderController;
                    if (ilLadder != null)
                    {
                        // Only an IL/ladder POU supplies a rung. For any other kind newRung stays
                        // null, and OnRungSelectionChanged then only deselects the old rung.
                        newRung = ilLadder.SelectedRung;
                    }

                    InitSelectedPouHandler();
                }

                // Order matters: the POU update sets SelectedApplicationItem to the POU node, and
                // the rung update then replaces it with the rung node when a rung is selected.
                OnPouSelectionChanged(oldPou, newPou);
                OnRungSelectionChanged(oldRung, newRung);
            }
        }

        /// <summary>
        /// Nodes are found by the rung entity's id, and a rung with no node in the tree is skipped
        /// without error. Deselecting runs first, so when oldRung and newRung are the same rung,
        /// that rung ends up selected.
        /// </summary>
        private void OnRungSelectionChanged(RungController oldRung, RungController newRung)
        {
            if (oldRung != null)
            {
                ITreeNodeViewModel oldRungNode = GetSelectedRungNodeByRungId(oldRung.Entity.Id);
                if (oldRungNode != null)
                {
                    oldRungNode.IsSelected = false;
                }
            }

            if (newRung != null)
            {
                ITreeNodeViewModel newRungNode = GetSelectedRungNodeByRungId(newRung.Entity.Id);
                if (newRungNode != null)
                {
                    // The POU that owns the rung is expanded so the rung can be seen. If no POU
                    // node has that id, the rung node's own Parent is expanded instead.
                    ITreeNodeViewModel parentNode = GetSelectedPouNodeByPouId(newRung.PouController.Pou.Id);

                    if (parentNode != null)
                    {
                        parentNode.IsExpanded = true;
                    }
                    else
                    {
                        newRungNode.Parent.IsExpanded = true;
                    }

                    // SelectedApplicationItem is assigned before the node's IsSelected is set.
                    SelectedApplicationItem = newRungNode;
                    newRungNode.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Every old rung is cleared before any new one is marked, so a rung in both collections
        /// stays subselected. Null entries and rungs with no node are skipped, and the clipboard
        /// types are refreshed even when both collections are null.
        /// </summary>
        private void OnRungsSubselectionChanged(ObservableCollection<RungController> oldRungs, ObservableCollection<RungController> newRungs)
        {
            if (oldRungs != null)
            {
                foreach (var oldRung in oldRungs)
                {
                    if (oldRung != null)
                    {
                        var oldRungNode = GetSelectedRungNodeByRungId(oldRung.Entity.Id);
                        if (oldRungNode != null)
                        {
                            oldRungNode.IsSubselected = false;
                        }
                    }
                }
            }

            if (newRungs != null)
            {
                foreach (var newRung in newRungs)
                {
                    if (newRung != null)
                    {
                        var newRungNode = GetSelectedRungNodeByRungId(newRung.Entity.Id);
                        if (newRungNode != null)
                        {
                            newRungNode.IsSubselected = true;
                        }
                    }
                }
            }

            RefreshClipboardTypes();
        }

        /// <summary>
        /// Same steps as the rung subselection, keyed by the POU entity's id. For example, going
        /// from {A, B} to {B, C} clears A and B, then marks B and C.
        /// </summary>
        private void OnPousSubselectionChanged(ObservableCollection<PouController> oldPous, ObservableCollection<PouController> newPous)
        {
            if (oldPous != null)
            {
                foreach (var oldPou in oldPous)
                {
                    if (oldPou != null)
                    {
                        var oldPouNode = GetSelectedPouNodeByPouId(oldPou.Pou.Id);
                        if (oldPouNode != null)
                        {
                            oldPouNode.IsSubselected = false;
                        }
                    }
                }
            }

            if (newPous != null)
            {
                foreach (var newPou in newPous)
                {
                    if (newPou != null)
                    {
                        var newPouNode = GetSelectedPouNodeByPouId(newPou.Pou.Id);
                        if (newPouNode != null)
                        {
                            newPouNode.IsSubselected = true;
                        }
                    }
                }
            }

            RefreshClipboardTypes();
        }

        /// <summary>
        /// Only direct children of _watchListsNode are searched, matched by entity id. Unlike the
        /// POU and rung updates, this one never changes SelectedApplicationItem.
        /// </summary>
        private void OnWatchListSelectionChanged(WatchListViewModel oldWatchlist, WatchListViewModel newWatchlist)
        {
            if (oldWatchlist != null)
            {
                ITreeNodeViewModel oldWatchlistVM = _watchListsNode.Children.FirstOrDefault(w => w.Id == oldWatchlist.Entity.Id);
                if (oldWatchlistVM != null)
                {
                    oldWatchlistVM.IsSelected = false;
                }
            }

            if (newWatchlist != null)
            {
                ITreeNodeViewModel newWatchlistVM = _watchListsNode.Children.FirstOrDefault(w => w.Id == newWatchlist.Entity.Id);
                if (newWatchlistVM != null)
                {
                    newWatchlistVM.IsSelected = true;
                }
            }
        }


        /// <summary>
        /// A POU whose id has no node is looked up again by its controller. That node is changed
        /// only when its type is TransitionElement.
        /// </summary>
        private void OnPouSelectionChanged(PouController oldPouController, PouController newPouController)
        {
            if (oldPouController != null)
            {
                ITreeNodeViewModel oldPouNode = GetSelectedPouNodeByPouId(oldPouController.Pou.Id);
                if (oldPouNode != null)
                {
                    oldPouNode.IsSelected = false;
                }
                else
                {
                    ITreeNodeViewModel oldTransitionNode = GetSelectedPouNodeByPouController(oldPouController);
                    if (oldTransitionNode != null && oldTransitionNode.Type == ProgramTreeItemType.TransitionElement)
                    {
                        oldTransitionNode.IsSelected = false;
                        var oldTransition = oldPouController as TransitionPouController;
                        // Along with the transition node, the node of the transition's first rung
                        // entity is deselected. A transition with no rungs has only its own node
                        // deselected.
                        if (oldTransition != null && oldTransition.Pou.RungEntities.Any())
                        {
                            ITreeNodeViewModel oldRungNode = GetSelectedRungNodeByRungId(oldTransition.Pou.RungEntities.First().Id);
                            if (oldRungNode != null)
                            {
                                oldRungNode.IsSelected = false;
                            }
                        }
                    }
                }
            }

            if (newPouController != null)
            {
                ITreeNodeViewModel newPouNode = GetSelectedPouNodeByPouId(newPouController.Pou.Id);

                if (newPouNode != null)
                {
                    SelectedApplicationItem = newPouNode;
                    newPouNode.IsSelected = true;
                    // A plain POU node was found, so the transition lookup below is not tried.
                    return;
                }

                ITreeNodeViewModel newTransitionNode = GetSelectedPouNodeByPouController(newPouController);
                if (newTransitionNode != null && newTransitionNode.Type == ProgramTreeItemType.TransitionElement)
                {
                    // The transition is expanded so its rung node can be seen.
                    // SelectedApplicationItem becomes that rung node, not the transition node.
                    // With no rungs, SelectedApplicationItem is left as it was.
                    newTransitionNode.IsExpanded = true;
                    newTransitionNode.IsSelected = true;

                    var newTransition = newPouController as TransitionPouController;
                    if (newTransition != null && newTransition.Pou.RungEntities.Any())
                    {
                        ITreeNodeViewModel newRungNode = GetSelectedRungNodeByRungId(newTransition.Pou.RungEntities.First().Id);
                        if (newRungNode != null)
                        {
                            SelectedApplicationItem = newRungNode;
                            newRungNode.IsSelected = true;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Acts only when the event is about a rungs collection and carries a controller.
        /// RemoveCollectionChanged decides whether this presenter stops or resumes reacting to that
        /// controller's SelectedRungs changes.
        /// </summary>
        private void OnShiftSelectionEventTriggered(ProgramTreeShiftSelectionEventArgs obj)
        {
            if (obj.IsRungsCollection && obj.IlLadderController != null)
            {
                if (obj.RemoveCollectionChanged)
                {
                    obj.IlLadderController.SelectedRungs.CollectionChanged -= OnIlLadderControllerSelectedRungsCollectionChanged;
                }
                else
                {
                    obj.IlLadderController.SelectedRungs.CollectionChanged += OnIlLadderControllerSelectedRungsCollectionChanged;
                }
            }
        }

        /// <summary>
        /// Only the "IsConnected" change is handled. The POUs under the mast, fast, free and event
        /// task nodes are all updated.
        /// </summary>
        private void ApplicationContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsConnected")
            {
                //Change edition mode in treeview
                UpdatePouEditableStatus(_taskMast.Children);
                UpdatePouEditableStatus(_taskFast.Children);
                UpdatePouEditableStatus(_taskFree.Children);
                UpdatePouEditableStatus(_taskEvent.Children);
            }
        }

        /// <summary>
        /// Editable is always the inverse of IsConnected, so while connected the nodes are
        /// read-only. Only PouTreeItemViewModel nodes with a non-null Pou are changed, and the walk
        /// goes down exactly two levels below them.
        /// </summary>
        private void UpdatePouEditableStatus(IEnumerable<ITreeNodeViewModel> pousVm)
        {
            foreach (var pouVm in pousVm)
            {
                PouTreeItemViewModel pouVmByType = pouVm as PouTreeItemViewModel;
                if (pouVmByType != null && pouVmByType.Pou != null)
                {
                    pouVm.IsEditable = !ApplicationContext.IsConnected;
                    foreach (var ilLadderViewModel in pouVm.Children)
                    {
                        //Update only children of POU type since we have checked the parent type before
                        //Also do not treat folder children type as they have no POU (avoid a crash)
                        if (ilLadderViewModel is IlLadderRungTreeItemViewModel || ilLadderViewModel is IlLadderPouTreeItemViewModel)
                        {
                            ilLadderViewModel.IsEditable = !ApplicationContext.IsConnected;
                        }

                        // Every grandchild is updated whatever its type, even when the child
                        // itself failed the type check above.
                        foreach (var instructionViewModel in ilLadderViewModel.Children)
                        {
                            instructionViewModel.IsEditable = !ApplicationContext.IsConnected;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Attaches handlers at three levels: the counter collections of the CPU and of each
        /// extension, each counter's threshold collection, and each threshold's PropertyChanged.
        /// </summary>
        private void SubribeToHscsChanged()
        {
            CurrentProject.HardwareConfiguration.Plc.Cpu.HighSpeedCounters.CollectionChanged += OnHscsChanged;
            foreach (var hsc in CurrentProject.HardwareConfiguration.Plc.Cpu.HighSpeedCounters)
            {
                hsc.Thresholds.CollectionChanged += ThresholdsChanged;
                foreach (var t in hsc.Thresholds)
                {
                    t.PropertyChanged += ThresholdChanged;
                }
            }
            foreach (var extension in CurrentProject.HardwareConfiguration.Plc.Extensions)
            {
                extension.HighSpeedCounters.CollectionChanged += OnHscsChanged;
                foreach (var hsc in extension.HighSpeedCounters)
                {
                    hsc.Thresholds.CollectionChanged += ThresholdsChanged;
                    foreach (var t in hsc.Thresholds)
                    {
                        t.PropertyChanged += ThresholdChanged;
                    }
                }
            }

            // Extensions that are added or removed later have the same chain of handlers attached
            // or detached, so counters on them are followed too.
            CurrentProject.HardwareConfiguration.Plc.Extensions.CollectionChanged += (s, e) =>
            {
                // A Reset carries no item lists, so nothing is attached or detached for it.
                if (e.Action != NotifyCollectionChangedAction.Reset)
                {

                    if (e.OldItems != null)
                    {
                        // Each item is cast to DeviceObject, which assumes the Extensions
                        // collection holds only that type.
                        foreach (DeviceObject ext in e.OldItems)
                        {
                            ext.HighSpeedCounters.CollectionChanged -= OnHscsChanged;
                            foreach (var hsc in ext.HighSpeedCounters)
                            {
                                hsc.Thresholds.CollectionChanged -= ThresholdsChanged;
                                foreach (var t in hsc.Thresholds)
                                {
                                    t.PropertyChanged -= ThresholdChanged;
                                }
                            }
                        }
                    }
                    if (e.NewItems != null)
                    {
                        foreach (DeviceObject ext in e.NewItems)
                        {
                            ext.HighSpeedCounters.CollectionChanged += OnHscsChanged;
                            foreach (var hsc in ext.HighSpeedCounters)
                            {
                                hsc.Thresholds.CollectionChanged += ThresholdsChanged;
                                foreach (var t in hsc.Thresholds)
                                {
                                    t.PropertyChanged += ThresholdChanged;
                                }
                            }
                        }
                    }
                }
            };
        }

        /// <summary>
        /// The event tree is rebuilt before the handlers change. The thresholds of removed counters
        /// are then detached and those of added counters attached, so they keep triggering
        /// refreshes.
        /// </summary>
        private void OnHscsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RefreshEventTree();

            if (e.Action != NotifyCollectionChangedAction.Reset)
            {
                if (e.OldItems != null)
                {
                    // Each item is cast to HighSpeedCounter, which assumes the collection holds
                    // only counters.
                    foreach (HighSpeedCounter hsc in e.OldItems)
                    {
                        hsc.Thresholds.CollectionChanged -= ThresholdsChanged;
                        foreach (var t in hsc.Thresholds)
                        {
                            t.PropertyChanged -= ThresholdChanged;
                        }
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (HighSpeedCounter hsc in e.NewItems)
                    {
                        hsc.Thresholds.CollectionChanged += ThresholdsChanged;
                        foreach (var t in hsc.Thresholds)
                        {
                            t.PropertyChanged += ThresholdChanged;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Rebuilds the tree, then moves the per-threshold handler from removed thresholds to added
        /// ones. A Replace fills both lists, so both loops run.
        /// </summary>
        private void ThresholdsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RefreshEventTree();

            if (e.Action != NotifyCollectionChangedAction.Reset)
            {
                if (e.OldItems != null)
                {
                    foreach (Threshold t in e.OldItems)
                    {
                        t.PropertyChanged -= ThresholdChanged;
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (Threshold t in e.NewItems)
                    {
                        t.PropertyChanged += ThresholdChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Any property change on a threshold rebuilds the event tree, whatever the property name.
        /// </summary>
        private void ThresholdChanged(object sender, PropertyChangedEventArgs e)
        {
            RefreshEventTree();
        }

        /// <summary>
        /// Rebuilds the tree, then keeps OnDiscretInputChanged attached only to inputs that are
        /// currently in the collection.
        /// </summary>
        private void OnDigitalInputsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RefreshEventTree();

            if (e.Action != NotifyCollectionChangedAction.Reset)
            {
                if (e.OldItems != null)
                {
                    foreach (DiscretInput io in e.OldItems)
                    {
                        io.PropertyChanged -= OnDiscretInputChanged;
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (DiscretInput io in e.NewItems)
                    {
                        io.PropertyChanged += OnDiscretInputChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Only these three property names trigger a rebuild. Any other property change on an input
        /// is ignored.
        /// </summary>
        private void OnDiscretInputChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SubroutineNumber" || e.PropertyName == "Address" || e.PropertyName == "Deactivation")
            {
                RefreshEventTree();
            }
        }

        #endregion

        /// <summary>
        /// The key event is passed on unchanged through PresenterHelper.
        /// </summary>
        public void PublishProgramEditorKeyEvent(ProgramKeyEventArgs keyEventArgs)
        {
            PresenterHelper.Publish<ProgramEditorKeyEvent, ProgramKeyEventArgs>(keyEventArgs);
        }

        /// <summary>
        /// Changes to RenamingMode are forwarded with the node's new mode and this tree's suspend
        /// reason. When no handler is registered, nothing is sent.
        /// </summary>
        private void OnSelectedItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("RenamingMode"))
            {
                ProgramTreeItemViewModel programTreeItemViewModel = sender as ProgramTreeItemViewModel;
                if (programTreeItemViewModel != null && _textBoxEditionModeHandler != null)
                {
                    _textBoxEditionModeHandler(this, new TextBoxEditionModeEventArgs(programTreeItemViewModel.RenamingMode, SuspendReason.ModuleProgramTreeOnSelectedTreeViewItemHasChanged));
                }
            }
        }

        /// <summary>
        /// The base handler runs first, and then the watch lists are subscribed again. The selected
        /// item is cleared unless it is a Program or WatchElement node. Its IsSelected flag is
        /// cleared before the property is set to null.
        /// </summary>
        protected override void OnCurrentProjectChanged(object sender, EventArgs args)
        {
            base.OnCurrentProjectChanged(sender, args);
            SubscribeToWatchLists();
            if ((_selectedApplicationItem != null) && _selectedApplicationItem.Type != ProgramTreeItemType.Program && _selectedApplicationItem.Type != ProgramTreeItemType.WatchElement)
            {
                _selectedApplicationItem.IsSelected = false;
                SelectedApplicationItem = null;
            }

            // Unlike the tree selection, the toolbox selection is cleared whatever its type.
            if (_selectedToolboxItem != null)
            {
                _selectedToolboxItem.IsSelected = false;
                SelectedToolboxItem = null;
            }
        }
    }
}
