/*
 * Rebuilds the fast, free and event task branches of the program tree from the current project,
 * and mirrors changes in a ladder POU's rung collection into that POU's tree node.
 * RefreshSubroutineTree detaches each existing POU node from its controller and clears the fast
 * and free task nodes. It then re-adds nodes from the software configuration, restores each node's
 * expansion state by Id, and ends by calling RefreshEventTree. RefreshEventTree does the same for
 * event nodes, which it builds from high-speed counter thresholds and digital inputs in the
 * hardware configuration. OnRungsCollectionChanged handles rung moves, removals and additions on
 * the tree side.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree {
    #region Namespaces

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;

    #endregion

    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
    {
        #region Private Methods

        private void RefreshSubroutineTree()
        {
            // Expansion state is saved by node Id because the nodes are recreated below; only
            // nodes with children are recorded.
            var fastExpandList = new Dictionary<Guid, bool>();
            foreach (var child in _taskFast.Children)
            {
                if (child.HasChildren)
                {
                    fastExpandList.Add(child.Id, child.IsExpanded);
                }

                var pouChild = child as PouTreeItemViewModel;
                if (pouChild != null)
                {
                    var ilLadderController = pouChild.PouController as IlLadderController;
                    if (ilLadderController != null)
                    {
                        // The rung handler is removed so that a controller whose node is about to
                        // be discarded no longer calls OnRungsCollectionChanged.
                        ilLadderController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                    }
                    pouChild.UnsubscribeEvent();
                }
            }

            // Clearing must follow the loop, which still reads the old children.
            _taskFast.ClearAllChildren();

            var freeExpandList = new Dictionary<Guid, bool>();
            foreach (var child in _taskFree.Children)
            {
                if (child.HasChildren)
                {
                    freeExpandList.Add(child.Id, child.IsExpanded);
                }

                var pouChild = child as PouTreeItemViewModel;
                if (pouChild != null)
                {
                    var ilLadderController = pouChild.PouController as IlLadderController;
                    if (ilLadderController != null)
                    {
                        ilLadderController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                    }
                    pouChild.UnsubscribeEvent();
                }
            }

            _taskFree.ClearAllChildren();

            var currentProject = this.CurrentProject;

            // Only the first periodic POU gets a node under the fast task; any further entries in
            // PeriodicPous are not shown.
            var periodicPous =
                currentProject.SoftwareConfiguration.PeriodicPous.FirstOrDefault();
            var freePous = currentProject.SoftwareConfiguration.FreePous;

            //Task fast
            if (periodicPous != null)
            {
                AddIlLadderPouNode(_programController.GetPouController(periodicPous), _taskFast, true);
            }

            //Task free
            foreach (var pou in freePous)
            {
                AddIlLadderPouNode(_programController.GetPouController(pou), _taskFree, true);
            }

            // A saved Id with no matching rebuilt node, for example a POU that was removed, is
            // skipped; expansion is kept only when the rebuilt node has the same Id.
            foreach (var item in fastExpandList)
            {
                var fastChild = _taskFast.Children.FirstOrDefault(t => t.Id == item.Key);
                if (fastChild != null)
                {
                    fastChild.IsExpanded = item.Value;
                }
            }

            foreach (var item in freeExpandList)
            {
                var freeChild = _taskFree.Children.FirstOrDefault(t => t.Id == item.Key);
                if (freeChild != null)
                {
                    freeChild.IsExpanded = item.Value;
                }
            }
            // The event branch is rebuilt on every subroutine refresh, after the fast and free
            // branches.
            RefreshEventTree();
        }

        private void RefreshEventTree()
        {
            // This reads, before the nodes are cleared, the addresses of event nodes that
            // currently have a POU attached. The new nodes below are flagged by whether their
            // address is in this list.
            var eventsUsed = _taskEvent.Children
               .Where(e => ((e as EventNodeTreeItemViewModel) != null)
                && ((e as EventNodeTreeItemViewModel).Pou != null))
                .Select(e => (e as EventNodeTreeItemViewModel) == null ? null : (e as EventNodeTreeItemViewModel).EventAddress).ToList();

            var expandList = new Dictionary<Guid, bool>();

            foreach (var child in _taskEvent.Children)
            {
                // The ContainsKey guard stops Dictionary.Add from throwing if two children share
                // an Id.
                if (child.HasChildren && (!expandList.ContainsKey(child.Id)))
                {
                    expandList.Add(child.Id, child.IsExpanded);
                }

                var pouChild = child as PouTreeItemViewModel;
                if (pouChild != null)
                {
                    // Unlike the fast and free loops, this one tolerates an event POU node without
                    // a controller and still unsubscribes it.
                    if (pouChild.PouController != null)
                    {
                        var ilLadderController = pouChild.PouController as IlLadderController;
                        if (ilLadderController != null)
                        {
                            ilLadderController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                        }
                    }
                    pouChild.UnsubscribeEvent();
                }
            }

            _taskEvent.ClearAllChildren();

            var cpu = CurrentProject.HardwareConfiguration.Plc.Cpu;

            // Only CPU digital inputs whose Deactivation is not None become event sources;
            // extension inputs are not scanned.
            IEnumerable<DiscretInput> dis = cpu.DigitalInputs.Where(di => di.Deactivation != TriggerEventTypeEnum.None);

            //CPU + extensions
            List<DeviceObject> devices = CurrentProject.HardwareConfiguration.Plc.Extensions.ToList();
            // The CPU is put at index 0, so its counter thresholds come before those of the
            // extensions.
            devices.Insert(0, cpu);

            foreach (var device in devices)
            {
                foreach (var io in device.HighSpeedCounters)
                {
                    foreach (var threshold in io.Thresholds)
                    {
                        if (threshold.ThresholdType != TriggerEventTypeEnum.None)
                        {
                            // The threshold address is the counter address plus ".TH" plus the
                            // index, so counter address "A" with index 2 gives "A.TH2". The last
                            // argument is true when no POU-bearing event node used that address
                            // before the rebuild.
                            this.AddEventNode(threshold, io, _taskEvent, true, !eventsUsed.Contains(io.Address + "."
                            + "TH" + threshold.Index));
                        }
                    }
                }
            }

            foreach (var di in dis)
            {
                // Digital input events are added after all threshold events, so they appear below
                // them.
                this.AddEventNode(di, _taskEvent, true, !eventsUsed.Contains(di.Address));
            }

            // Editable status is applied to the fresh event nodes before their expansion state is
            // restored.
            UpdatePouEditableStatus(_taskEvent.Children);

            // Collection modification was done  
            foreach (var item in expandList)
            {
                var eventChild = _taskEvent.Children.FirstOrDefault(t => t.Id == item.Key);
                if (eventChild != null)
                {
                    eventChild.IsExpanded = item.Value;
                }
            }

        }

        #endregion

        #region private method

        /// <summary>
        /// Nothing happens unless the sender is an ObservableCollection of RungController and a POU
        /// is selected whose tree node can be found. The selected node is only the starting parent;
        /// removals and additions look up each rung's own node.
        /// </summary>
        private void OnRungsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ITreeNodeViewModel parentViewModel = null;
            var rungs = sender as ObservableCollection<RungController>;
            if (rungs != null && _programController.SelectedPouController != null)
            {
                parentViewModel = this.GetSelectedPouNodeByPouController(_programController.SelectedPouController);
            }
            if (parentViewModel != null)
            {
                if (e.Action == NotifyCollectionChangedAction.Move)
                {
                    // This mirrors the move by index, which assumes the tree children sit in the
                    // same order as the rungs. The early return is needed because a Move also
                    // fills OldItems and NewItems, which would otherwise remove the node and add
                    // it again.
                    parentViewModel.Children.Move(e.OldStartingIndex, e.NewStartingIndex);
                    return;
                }

                if (e.OldItems != null)
                {
                    foreach (RungController rc in e.OldItems)
                    {
                        // The parent is looked up again from each rung's own PouController, so it
                        // can differ from the selected POU's node.
                        parentViewModel = this.GetSelectedPouNodeByPouController(rc.PouController);
                        var oldRung = rc.Entity;
                        // Rung nodes are matched by entity Id; a rung with no node is skipped
                        // silently.
                        var rungTree = parentViewModel.Children.OfType<RungTreeItemViewModel>()
                            .FirstOrDefault(n => n.RungEntity.Id == oldRung.Id);
                        if (rungTree != null)
                        {
                            rungTree.UnsubscribeEvent();
                            parentViewModel.Children.Remove(rungTree);
                        }
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (RungController rc in e.NewItems)
                    {
                        parentViewModel = this.GetSelectedPouNodeByPouController(rc.PouController);
                        var newRung = rc.Entity;
                        // index stays -1 when the POU is not an IlLadderPou or does not yet
                        // contain the rung. The Any check compares Ids, while IndexOf uses the
                        // list's own equality.
                        int index = -1;

                        IlLadderPou pou = rc.PouController.Pou as IlLadderPou;
                        if (pou != null && pou.RungEntities.Any(r => r.Id == newRung.Id))
                        {
                            index = pou.RungEntities.IndexOf(newRung);
                        }

                        // The parent can be a ladder POU node, an event node or a task item. Each
                        // of these type checks is independent, so a parent matching none of them
                        // gets no node but is still expanded below.
                        var pouViewModel = parentViewModel as IlLadderPouTreeItemViewModel;
                        if (pouViewModel != null)
                        {
                            this.AddIlLadderRungNode(pouViewModel, rc, index);
                        }

                        var eventModel = parentViewModel as EventNodeTreeItemViewModel;
                        if (eventModel != null)
                        {
                            this.AddIlLadderRungNode(eventModel, rc, index);
                        }

                        var pouTask = parentViewModel as ProgramTreeItemViewModel;
                        if (pouTask != null)
                        {
                            // A Grafcet transition is added through AddGrafcetTransition under the
                            // task item's parent rather than as a rung node, so the index is not
                            // used for it.
                            if (pouTask.Type == ProgramTreeItemType.PouTasksGrafcetTransition)
                            {
                                var transition = rc.PouController as TransitionPouController;
                                this.AddGrafcetTransition(transition, pouTask.Parent, false);
                            }
                        }

                        // The parent is expanded so the added rung is visible; this runs for each
                        // new rung, even when no node was added.
                        parentViewModel.IsExpanded = true;
                    }
                }
            }
        }
        #endregion

    }
}
