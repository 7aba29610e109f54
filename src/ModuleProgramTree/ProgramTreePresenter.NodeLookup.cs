/*
 * Locates, selects and validates nodes in the program tree view models held by the presenter. POU
 * and rung lookups by id walk the mast, fast, event and free task nodes, plus the children of
 * grafcet POUs under the mast task. Type lookups walk only the toolbox list. Selection helpers
 * expand every ancestor before selecting a node, and clear stale selections in the toolbox and
 * application lists. The remaining methods decide where a grafcet or IL/LD POU may be inserted,
 * send move up/down requests to the POU or rung movers by the selected node's type, and build tree
 * nodes for watch lists and for IL/LD POUs with their rungs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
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
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
    {
        #region Methods

        /// <summary>
        /// Returns the first POU node whose entity id equals pouId, or null when no node matches;
        /// nodes whose Pou is null never match.
        /// </summary>
        private ITreeNodeViewModel GetSelectedPouNodeByPouId(Guid pouId)
        {
            // Seeds the search with the mast task's POU nodes and every child of the fast, event
            // and free tasks; the sequence is lazy, so the children are read as they are when it
            // is enumerated.
            IEnumerable<ITreeNodeViewModel> taskNodes = _taskMast.Children.OfType<PouTreeItemViewModel>()
                .Concat(_taskFast.Children).Concat(_taskEvent.Children).Concat(_taskFree.Children);

            // The previous sequence is the Aggregate seed, so the children of each grafcet POU
            // under the mast task are appended to it rather than replacing it; grafcet children
            // are thus searched one level deeper than other POUs.
            taskNodes = _taskMast.Children.OfType<PouTreeItemViewModel>()
                .Where(e => e.PouController is GrafcetController)
                .Aggregate(taskNodes, (current, grafcetTreeItem) => current.Concat(grafcetTreeItem.Children));
            // Only PouTreeItemViewModel nodes are compared; other node kinds in the sequence are
            // skipped.
            return taskNodes.OfType<PouTreeItemViewModel>().FirstOrDefault(pouNode => pouNode.Pou != null
                && pouNode.Pou.Id == pouId);
        }

        /// <summary>
        /// Finds a rung node by its entity id by scanning the direct children of the same node set
        /// used for the POU lookup; returns null when no rung matches.
        /// </summary>
        private ITreeNodeViewModel GetSelectedRungNodeByRungId(Guid rungId)
        {
            IEnumerable<ITreeNodeViewModel> taskNodes = _taskMast.Children.OfType<PouTreeItemViewModel>().Concat(_taskFast.Children)
                .Concat(_taskEvent.Children).Concat(_taskFree.Children);

            taskNodes = _taskMast.Children.OfType<PouTreeItemViewModel>()
                .Where(e => e.PouController is GrafcetController)
                .Aggregate(taskNodes, (current, grafcetTreeItem) => current.Concat(grafcetTreeItem.Children));

            // Stops at the first POU holding a match, so nodes earlier in the mast, fast, event,
            // free, grafcet order take precedence.
            foreach (ITreeNodeViewModel pou in taskNodes)
            {
                var foundRungNode = pou.Children.OfType<RungTreeItemViewModel>().FirstOrDefault(rungNode => rungNode.RungEntity != null
                    && rungNode.RungEntity.Id == rungId);

                if (foundRungNode != null)
                {
                    return foundRungNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the node with a type.
        /// </summary>
        /// <param name="programTreeNodeType">Type of the program tree node.</param>
        /// <returns>Tree node view model.</returns>
        private ITreeNodeViewModel FindNodeWithType(ProgramTreeItemType programTreeNodeType)
        {
            ITreeNodeViewModel nodeToSelect = null;

            foreach (ITreeNodeViewModel applicationItem in _toolboxItemsList)
            {
                // If that item is the node we are looking for we are done
                if (applicationItem.Type == programTreeNodeType)
                {
                    nodeToSelect = applicationItem;
                    break;
                }

                // Checks if this item matches with any of the children elements 
                ITreeNodeViewModel nodeFoundInChildren = applicationItem.GetAllChildren().SingleOrDefault(item => item.Type == programTreeNodeType);
                if (nodeFoundInChildren != null)
                {
                    nodeToSelect = nodeFoundInChildren;
                    break;
                }
            }

            return nodeToSelect;
        }

        /// <summary>
        /// Selects the node and ensure visible.
        /// </summary>
        /// <param name="nodeToSelect">The node to select.</param>
        private void SelectNodeAndEnsureVisible(ITreeNodeViewModel nodeToSelect)
        {
            if (nodeToSelect == null)
            {
                return;
            }

            // Expand parents of node to ensure visible of such node
            for (ITreeNodeViewModel parentNode = nodeToSelect.Parent; parentNode != null; parentNode = parentNode.Parent)
            {
                parentNode.IsExpanded = true;
            }

            nodeToSelect.IsSelected = true;
            nodeToSelect.IsExpanded = true;
        }

        /// <summary>
        /// Pous can be inserted above item.
        /// </summary>
        /// <param name="pouToInsertType">Type of the pou to insert.</param>
        /// <param name="item">The item.</param>
        /// <returns><c>true</c> if a pou could be inserted above item; otherwise <c>false</c>.</returns>
        private bool PouCanBeInsertedAboveItem(Type pouToInsertType, ITreeNodeViewModel item)
        {
            if (item == null || (item.Type != ProgramTreeItemType.PouProgram && item.Type != ProgramTreeItemType.PouFbd))
            {
                return false;
            }

            if (item.Parent == null || item.Parent.Type != ProgramTreeItemType.KnownTasksFolder)
            {
                return false;
            }

            var pouTreeItemViewModel = item as PouTreeItemViewModel;
            if (pouTreeItemViewModel != null)
            {
                if (pouToInsertType == typeof(GrafcetPou))
                {
                    var grafcetPou = pouTreeItemViewModel.Pou as GrafcetPou;
                    // The second test lets the first grafcet POU be placed above any POU while the
                    // mast task holds no grafcet POU.
                    if (grafcetPou != null || !CurrentProject.SoftwareConfiguration.MastPous.Any(p => p is GrafcetPou))
                    {
                        return true;
                    }
                }
                else if (pouToInsertType == typeof(IlLadderPou))
                {
                    var ilLadderPou = pouTreeItemViewModel.Pou as IlLadderPou;
                    if (ilLadderPou != null)
                    {
                        return true;
                    }
                }
            }

            // Otherwise the previous sibling decides, so an inserted POU lands next to a POU of
            // the same language.
            int itemIndex = item.Parent.Children.IndexOf(item);
            if (itemIndex > 0)
            {
                var previousPouNode = item.Parent.Children[itemIndex - 1] as PouTreeItemViewModel;
                if (previousPouNode != null)
                {
                    if (pouToInsertType == typeof(GrafcetPou))
                    {
                        var grafcetPou = previousPouNode.Pou as GrafcetPou;
                        if (grafcetPou != null)
                        {
                            return true;
                        }
                    }
                    else if (pouToInsertType == typeof(IlLadderPou))
                    {
                        var ilLadderPou = previousPouNode.Pou as IlLadderPou;
                        if (ilLadderPou != null)
                        {
                            return true;
                        }
                    }
                }
            }

            // Position 0 has no previous sibling, so only an IL/LD POU may go at the top when the
            // item itself did not already allow the insert.
            if (itemIndex == 0 && pouToInsertType == typeof(IlLadderPou))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Deselect Toolbox item if a program item is selected.
        /// </summary>
        private void UnselectPreviousDataConfigItem()
        {
            foreach (ITreeNodeViewModel applicationItem in _toolboxItemsList)
            {
                if (applicationItem != _selectedToolboxItem)
                {
                    if (applicationItem.IsSelected)
                    {
                        applicationItem.IsSelected = false;
                    }
                }

                foreach (ITreeNodeViewModel childrenApplicationItem in applicationItem.GetAllChildren())
                {
                    if (childrenApplicationItem != _selectedToolboxItem)
                    {
                        if (childrenApplicationItem.IsSelected)
                        {
                            childrenApplicationItem.IsSelected = false;
                        }
                    }
                }
            }

            foreach (ITreeNodeViewModel applicationItem in _applicationItemsList)
            {
                if (applicationItem != _selectedApplicationItem)
                {
                    if (applicationItem.IsSelected && !IsProgramType(applicationItem.Type))
                    {
                        applicationItem.IsSelected = false;
                    }
                }

                foreach (ITreeNodeViewModel childrenApplicationItem in applicationItem.GetAllChildren())
                {
                    if (childrenApplicationItem != _selectedApplicationItem)
                    {
                        if (childrenApplicationItem.IsSelected && !IsProgramType(childrenApplicationItem.Type))
                        {
                            childrenApplicationItem.IsSelected = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True for the application, POU program, SFC, section, FBD, grafcet POU and grafcet step
        /// types; every other type yields false.
        /// </summary>
        private static bool IsProgramType(ProgramTreeItemType treeItemType)
        {
            switch (treeItemType)
            {
                case ProgramTreeItemType.Application:
                case ProgramTreeItemType.PouProgram:
                case ProgramTreeItemType.PouSFC:
                case ProgramTreeItemType.Section:
                case ProgramTreeItemType.PouFbd:
                case ProgramTreeItemType.PouGrafcet:
                case ProgramTreeItemType.GrafcetStep:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// deltaIndex is -1 to move up and +1 to move down. The guard is re-checked so a direct
        /// call cannot move items while connected or locked; node types other than sections and POU
        /// program/FBD do nothing.
        /// </summary>
        private void MoveSelectedItemsCommandExecute(int deltaIndex)
        {
            if (MoveSelectedItemsCommandCanExecute(deltaIndex))
            {
                switch (_selectedApplicationItem.Type)
                {
                    case ProgramTreeItemType.PouProgram:
                    case ProgramTreeItemType.PouFbd:
                        MoveSelectedPousCommandExecute(deltaIndex);
                        break;
                    case ProgramTreeItemType.Section:
                        MoveSelectedRungsCommandExecute(deltaIndex);
                        break;
                }
            }
        }

        /// <summary>
        /// Refused when nothing is selected, the controller is connected or the project is password
        /// locked. Otherwise sections defer to the rung mover, POU program and FBD nodes defer to
        /// the POU mover, and any other type is refused.
        /// </summary>
        private bool MoveSelectedItemsCommandCanExecute(int deltaIndex)
        {
            if (_selectedApplicationItem == null || ApplicationContext.IsConnected || CurrentProject.IsPasswordLocked)
            {
                return false;
            }

            switch (_selectedApplicationItem.Type)
            {
                case ProgramTreeItemType.Section:
                    return MoveSelectedRungsCommandCanExecute(deltaIndex);
                case ProgramTreeItemType.PouProgram:
                case ProgramTreeItemType.PouFbd:
                    return MoveSelectedPousCommandCanExecute(deltaIndex);
            }

            return false;
        }

        /// <summary>
        /// Appends the new watch list node after the existing ones in the watch lists folder.
        /// </summary>
        private void AddWatchListNode(WatchListEntity watchListEntity)
        {
            _watchListsNode.Children.Add(new WatchListTreeItemViewModel(_watchListsNode, watchListEntity));
        }

        /// <summary>
        /// Builds an IL/LD POU node under parentNode with one child node per rung, in the
        /// controller's rung order.
        /// </summary>
        private void AddIlLadderPouNode(IlLadderController ilLadderPouController, ITreeNodeViewModel parentNode,
            bool registerRungsChanged = true)
        {
            // The third argument is true only while the application is not connected.
            var ilLadderPouNode = new IlLadderPouTreeItemViewModel(parentNode, ilLadderPouController,
                !ApplicationContext.IsConnected);

            // Subroutines are appended. Other POUs go to PouIndex - 1, so PouIndex is 1-based:
            // PouIndex 3 lands at position 2. Insert throws if that position exceeds the current
            // child count, so the POUs before it must already be present.
            if (ilLadderPouController.Pou is Subroutine)
            {
                parentNode.Children.Add(ilLadderPouNode);
            }
            else
            {
                parentNode.Children.Insert(ilLadderPouController.Pou.PouIndex - 1, ilLadderPouNode);
            }

            // Each rung's 0-based position is passed along, starting at 0 for the first rung.
            int rungIndex = 0;

            foreach (RungController rung in ilLadderPouController.Rungs)
            {
                AddIlLadderRungNode(ilLadderPouNode, rung, rungIndex);
                rungIndex++;
            }

            // Each call with true adds one more subscription to this controller's rung collection;
            // with false, this call leaves the handlers unchanged.
            if (registerRungsChanged)
            {
                ilLadderPouController.Rungs.CollectionChanged += OnRungsCollectionChanged;
            }
        }

        #endregion Methods
    }
}
