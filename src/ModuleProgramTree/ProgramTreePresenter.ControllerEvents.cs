/*
 * Keeps the program tree's view models in step with the program controller by handling its
 * collection and property change events. OnProgramTreePresenterCollectionChanged reacts to changes
 * in the pou controller list: on reset it clears the mast task nodes, on move it reorders them,
 * and on add or remove it attaches or detaches nodes and handlers, then rebuilds the subroutine
 * tree. When a Grafcet step's StepNumber changes, its node is moved so the steps stay sorted.
 * Changes to the selected watch list, rung, rungs and pous are first copied into the cached
 * fields, and then the matching notification method is called with the old and new values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
    {
        /// <summary>
        /// This method is called when a modification in the project tree occurs
        /// (Applies to program pous tree modifications)
        /// Pous in tree may have been added, removed or moved
        /// </summary>
        [SuppressMessage("SonarQube", "S3776:Refactor this method to reduce its Cognitive Complexity from 19 to the 15 allowed.", Justification = "This is our historical method")]
        private void OnProgramTreePresenterCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Read before the tree is touched so the Move branch can reselect the same subroutine
            // node by pou id; it is null when the current selection is not a pou node.
            var selectedSubroutine = _selectedApplicationItem as PouTreeItemViewModel;
            // Reset does not return, so the OldItems and NewItems passes below still run, and the
            // subroutine tree is refreshed again at the end.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (var program in _taskMast.Children)
                {
                    program.UnsubscribeEvent();
                }
                // Nodes are unsubscribed before the clear so the discarded view models stop
                // listening to their pous.
                _taskMast.ClearAllChildren();
                if (e.OldItems != null)
                {
                    // The foreach casts each element to PouController, so any other element type
                    // throws InvalidCastException.
                    foreach (PouController pouController in e.OldItems)
                    {
                        var subroutine = pouController.Pou as Subroutine;
                        if (subroutine != null)
                        {
                            // IL/Ladder subroutines lose their rung listener, and Grafcet step
                            // controllers also lose their StepNumber listener. Other subroutine
                            // controllers are checked for a Grafcet element listener instead.
                            var ilLadderPouController = pouController as IlLadderController;
                            if (ilLadderPouController != null)
                            {
                                ilLadderPouController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                                var stepPouController = pouController as StepPouController;
                                if (stepPouController != null)
                                {
                                    stepPouController.Pou.PropertyChanged -= OnGrafcetStepPouPropertyChanged;
                                }

                            }
                            else
                            {
                                var grafcetController = pouController as GrafcetController;
                                if (grafcetController != null)
                                {
                                    grafcetController.GrafcetElementControllers.CollectionChanged -= OnGrafcetElementControllersCollectionChanged;
                                }
                            }
                        }
                    }
                }
                RefreshSubroutineTree();
            }
            if (e.Action == NotifyCollectionChangedAction.Move)
            {
                // get the item we're attempting to move
                var movedPou = _programController.PouControllers[e.OldStartingIndex].Pou;
                // check if the element is a Subroutine
                if (movedPou is Subroutine)
                {
                    // If selectedSubroutine is null the predicate is false for every child, so no
                    // node is reselected.
                    var subroutineNodeViewModel = _taskFree.Children.FirstOrDefault(s => selectedSubroutine != null && ((s as PouTreeItemViewModel)?.Pou.Id == selectedSubroutine.Pou.Id));
                    if (subroutineNodeViewModel != null)
                    {
                        subroutineNodeViewModel.IsSelected = true;
                    }
                    RefreshSubroutineTree();
                    // don't move in the element tree. refresh it instead.
                    return;
                }
                // Tree positions come from where the two pous sit in MastPous, not from the event
                // indices, so the mast node order follows that list. For example, with movedPou at
                // index 2 and newPou at index 0, node 2 moves to position 0.
                var newPou = _programController.PouControllers[e.NewStartingIndex].Pou;
                //get the position of the element we're trying to move in the base collection (Project.SoftwareConfiguration.MastPous)
                var oldIndex = CurrentProject.SoftwareConfiguration.MastPous.IndexOf(movedPou);
                var newIndex = CurrentProject.SoftwareConfiguration.MastPous.IndexOf(newPou);

                //Move the element in the tree!
                //note that in this context, the collection change event is always called by the move action
                _taskMast.Children.Move(oldIndex, newIndex);
                return;
            }
            // For each removed controller, its mast node is found by pou id, unsubscribed and
            // removed, and then the controller's own handlers are detached.
            if (e.OldItems != null)
            {
                foreach (PouController pouController in e.OldItems)
                {
                    var controller = pouController as IlLadderController;
                    if (controller != null)
                    {
                        // search the node linked with pou 
                        var node = _taskMast.Children.FirstOrDefault(c => (c as PouTreeItemViewModel)?.Id == controller.Pou.Id);
                        if (node != null)
                        {
                            node.UnsubscribeEvent();
                            _taskMast.Children.Remove(node);
                        }
                        // un-listening rungs collection 
                        controller.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                        var stepPouController = pouController as StepPouController;
                        if (stepPouController != null)
                        {
                            stepPouController.Pou.PropertyChanged -= OnGrafcetStepPouPropertyChanged;
                        }
                    }
                    var grafcetController = pouController as GrafcetController;
                    if (grafcetController != null)
                    {
                        var pouTreeRoot = _taskMast.Children.FirstOrDefault(c => (c as PouTreeItemViewModel)?.Id == grafcetController.Pou.Id);
                        if (pouTreeRoot != null)
                        {
                            pouTreeRoot.UnsubscribeEvent();
                            _taskMast.Children.Remove(pouTreeRoot);
                        }

                        // Cast<StepPouController> throws if any Grafcet element controller is of
                        // another type.
                        foreach (var stepPouController in grafcetController.GrafcetElementControllers.Cast<StepPouController>())
                        {
                            stepPouController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                        }
                        grafcetController.GrafcetElementControllers.CollectionChanged -= OnGrafcetElementControllersCollectionChanged;
                    }
                }
            }
            // Subroutines are skipped here because the RefreshSubroutineTree call below builds
            // their nodes.
            if (e.NewItems != null)
            {
                foreach (PouController pouController in e.NewItems)
                {
                    // set the pous if adding element in check.
                    var ilLadderController = pouController as IlLadderController;
                    if (ilLadderController != null && !(ilLadderController.Pou is Subroutine))
                    {
                        AddIlLadderPouNode(ilLadderController, _taskMast, true);
                    }
                    var grafcetcontroller = pouController as GrafcetController;
                    if (grafcetcontroller != null)
                    {
                        AddGrafcetNode(grafcetcontroller, _taskMast);
                    }
                }
            }
            // Runs after every action except Move, so subroutine nodes are rebuilt after each add,
            // remove or replace.
            RefreshSubroutineTree();
        }

        /// <summary>
        /// Only StepNumber changes on a GrafcetStepPou sender move a node. Any other property or
        /// sender is ignored.
        /// </summary>
        private void OnGrafcetStepPouPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var grafcetStepPou = sender as GrafcetStepPou;

            if (grafcetStepPou != null && e.PropertyName.Equals("StepNumber"))
            {
                OrderGrafcetNodeStep(grafcetStepPou);
            }
        }

        /// <summary>
        /// Looks in every Grafcet node under the mast task for the step node with the same id,
        /// removes it, and reinserts it so the step nodes stay sorted by step number.
        /// </summary>
        private void OrderGrafcetNodeStep(GrafcetStepPou grafcetStepPou)
        {
            IlLadderPouTreeItemViewModel pouTreeItemViewModel = null;

            // search the step pou
            foreach (var grafcetPouTreeItemViewModel in _taskMast.Children.OfType<GrafcetPouTreeItemViewModel>())
            {
                var stepNodes = from t in grafcetPouTreeItemViewModel.Children.OfType<IlLadderPouTreeItemViewModel>()
                                where t.ProgramTreeItemType == Business.Controllers.ModuleProgramWorkspace.Mapping.ProgramTreeItemType.GrafcetStep
                                select t;

                foreach (var clidPou in from cl in stepNodes where cl.Id == grafcetStepPou.Id select cl)
                {
                    pouTreeItemViewModel = clidPou;
                    // The break leaves only the inner loop, so if more than one Grafcet node holds
                    // a match, the last one found is used.
                    break;
                }
            }

            if (pouTreeItemViewModel != null)
            {
                var grafcetPouTreeItemViewModel = pouTreeItemViewModel.Parent as GrafcetPouTreeItemViewModel;

                if (grafcetPouTreeItemViewModel != null)
                {
                    grafcetPouTreeItemViewModel.Children.Remove(pouTreeItemViewModel);

                    // With no children left, the node goes back at index 0. Otherwise the start
                    // value is the count of IL/Ladder children, which is moved to just after the
                    // last child with an equal step number and then replaced by the position of
                    // the first child with a higher number. For example, steps 1,3,5 and moved
                    // step 4 give upperItem 5 at index 2, so the result is 1,3,4,5.
                    int index = 0;

                    if (grafcetPouTreeItemViewModel.Children.Any())
                    {
                        index = grafcetPouTreeItemViewModel.Children.OfType<IlLadderPouTreeItemViewModel>().Count();

                        // Both searches cast each child's Pou to GrafcetStepPou, so a non-step
                        // IL/Ladder child here throws InvalidCastException.
                        var lowerItem = grafcetPouTreeItemViewModel.Children.OfType<IlLadderPouTreeItemViewModel>().LastOrDefault(s => ((GrafcetStepPou)s.Pou).StepNumber == grafcetStepPou.StepNumber);

                        if (lowerItem != null)
                        {
                            index = grafcetPouTreeItemViewModel.Children.IndexOf(lowerItem) + 1;
                        }

                        var upperItem = grafcetPouTreeItemViewModel.Children.OfType<IlLadderPouTreeItemViewModel>().FirstOrDefault(s => ((GrafcetStepPou)s.Pou).StepNumber > grafcetStepPou.StepNumber);
                        if (upperItem != null)
                        {
                            index = grafcetPouTreeItemViewModel.Children.IndexOf(upperItem);
                        }
                    }

                    grafcetPouTreeItemViewModel.Children.Insert(index, pouTreeItemViewModel);
                }
            }
        }

         /// <summary>
        /// This method is called when indicated property changes in the WatchList Controller
        /// (applies to memory browser modifications)
        /// </summary>
        private void WatchListControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("SelectedWatchList"))
            {
                // The old value has to be read from the cached field before
                // InitSelectedWatchlistHandler overwrites it.
                var oldSelectedWatchList = _selectedWatchListViewModel;

                var newSelectedWatchList = _programController.WatchListController.SelectedWatchList;

                InitSelectedWatchlistHandler();

                OnWatchListSelectionChanged(oldSelectedWatchList, newSelectedWatchList);
            }
        }

        /// <summary>
        /// Keep the watch list currently selected in the WatchListController.
        /// </summary>
        private void InitSelectedWatchlistHandler()
        {
            _selectedWatchListViewModel = _programController.WatchListController.SelectedWatchList;
        }

        /// <summary>
        /// Keep the selected pou and attach its rung selection change events to proper handlers.
        /// </summary>
        private void InitSelectedPouHandler()
        {
            // When no pou is selected, nothing changes and _selectedPou keeps its previous value.
            if (_programController.SelectedPouController != null)
            {
                _selectedPou = _programController.SelectedPouController;

                var ilLadderPouController = _selectedPou as IlLadderController;
                if (ilLadderPouController != null)
                {
                    ilLadderPouController.PropertyChanged += OnIlLadderControllerPropertyChanged;
                    ilLadderPouController.SelectedRungs.CollectionChanged +=
                        OnIlLadderControllerSelectedRungsCollectionChanged;
                    // Setting the cached rung here lets the first SelectedRung change report the
                    // correct previous rung.
                    _selectedRung = ilLadderPouController.SelectedRung;
                }
            }
        }

        private void OnIlLadderControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedRung")
            {
                var oldRungController = _selectedRung;
                // The sender is assumed to be an IlLadderController. The cached rung is swapped
                // before the notification so the handler sees the new state.
                var newRungController = ((IlLadderController)sender).SelectedRung;
                _selectedRung = newRungController;
                OnRungSelectionChanged(oldRungController, newRungController);
            }
        }

        private void OnIlLadderControllerSelectedRungsCollectionChanged(object sender,
            NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // The event arguments are ignored. The whole sub-selection is copied again from the
            // cached selected pou, and only when that pou is IL/Ladder.
            var ilLadderPouController = _selectedPou as IlLadderController;
            if (ilLadderPouController != null)
            {
                // Both sets are copied into new collections before _subselectedRungs is cleared,
                // so the old set survives. Later edits to SelectedRungs do not change what is
                // passed on.
                var oldSubselectedRungs = new ObservableCollection<RungController>(_subselectedRungs);
                var newSubselectedRungs = new ObservableCollection<RungController>(ilLadderPouController.SelectedRungs);

                _subselectedRungs.Clear();
                foreach (var rungController in newSubselectedRungs)
                {
                    _subselectedRungs.Add(rungController);
                }
                OnRungsSubselectionChanged(oldSubselectedRungs, newSubselectedRungs);
            }
        }

        private void OnProgramControllerSelectedPousCollectionChanged(object sender,
            NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Uses the same snapshot, resync and notify steps as the rung sub-selection, but
            // applied to the selected pou controllers.
            var oldSubselectedPous = new ObservableCollection<PouController>(_selectedPous);
            var newSubselectedPous = new ObservableCollection<PouController>(_programController.SelectedPouControllers);

            _selectedPous.Clear();
            foreach (var pouController in newSubselectedPous)
            {
                _selectedPous.Add(pouController);
            }

            OnPousSubselectionChanged(oldSubselectedPous, newSubselectedPous);
        }
    }
}
