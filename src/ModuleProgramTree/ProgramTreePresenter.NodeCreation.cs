/*
 * Builds program-tree nodes for grafcet POUs with their steps and transitions, for event handlers
 * tied to discrete inputs or counter thresholds, for IL/ladder rungs and for watch lists. A
 * builder creates the view-model node, places it under its parent and adds one child per rung of
 * the matching controller. Most builders then subscribe the presenter to the controller's
 * collection changes so later edits reach the tree. Each node receives the negated IsConnected
 * flag of the application context. Watch-list nodes follow the current project's WatchLists
 * collection, whose subscription is swapped each time SubscribeToWatchLists runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
	public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
	{
		/// <summary>
		/// The step's property changes are always followed; registerRungsChanged only controls the
		/// subscription to its rung collection.
		/// </summary>
		private void AddGrafcetStepPouNode(StepPouController stepPouController, ITreeNodeViewModel parentNode, bool registerRungsChanged = true)
		{
			IlLadderPouTreeItemViewModel pouNode = new IlLadderPouTreeItemViewModel(parentNode, stepPouController, !base.ApplicationContext.IsConnected);
			PouTreeItemViewModel[] sortedPouNodes = (from c in parentNode.Children.OfType<PouTreeItemViewModel>() 
			orderby c.Pou.PouIndex
			select c).ToArray();
			// Counts sorted POU siblings until one has a larger PouIndex. Siblings 1, 2 and 4 with
			// a step of 3 give insertIndex 2. A step with PouIndex 0 or less never stops the loop
			// and lands after all POU siblings.
			int insertIndex = 0;
			for (int i = 0; i < sortedPouNodes.Length; i++)
			{
				if (sortedPouNodes[i].Pou.PouIndex > stepPouController.Pou.PouIndex && stepPouController.Pou.PouIndex > 0)
				{
					break;
				}

				insertIndex++;
			}

			parentNode.Children.Insert(insertIndex, pouNode);
			int rungIdx = 0;
			foreach (RungController rung in stepPouController.Rungs)
			{
				this.AddIlLadderRungNode(pouNode, rung, rungIdx);
				rungIdx++;
			}

			if (registerRungsChanged)
			{
				stepPouController.Rungs.CollectionChanged += this.OnRungsCollectionChanged;
			}

			stepPouController.Pou.PropertyChanged += this.OnGrafcetStepPouPropertyChanged;
		}

		private void AddGrafcetNode(GrafcetController grafcetPouController, ITreeNodeViewModel parentNode)
		{
			GrafcetPouTreeItemViewModel grafcetParentNode = new GrafcetPouTreeItemViewModel(parentNode, grafcetPouController, !base.ApplicationContext.IsConnected);
			// PouIndex is used as a 1-based position, so PouIndex 1 goes first. A PouIndex of 0,
			// or one above Children.Count + 1, makes Insert throw.
			parentNode.Children.Insert(grafcetParentNode.Pou.PouIndex - 1, grafcetParentNode);
			// The transition folder has to exist before the elements are added, because
			// AddGrafcetTransition finds it with Single, which throws if it is absent or
			// duplicated.
			grafcetParentNode.Children.Add(new ProgramTreeItemViewModel(grafcetParentNode, LocalizationResources.TransitionNodeName, ProgramTreeItemType.TransitionFolderNode, false));
			// Every element controller is cast to StepPouController, and transitions are step
			// controllers flagged by IsTransitionPou. Steps get their own node and are then
			// reordered, while transitions put their rungs into the shared folder.
			foreach (StepPouController stepPouController in grafcetPouController.GrafcetElementControllers.Cast<StepPouController>())
			{
				if (!stepPouController.IsTransitionPou)
				{
					this.AddGrafcetStepPouNode(stepPouController, grafcetParentNode, true);
					this.OrderGrafcetNodeStep((GrafcetStepPou)stepPouController.Pou);
				}
				else
				{
					this.AddGrafcetTransition((TransitionPouController)stepPouController, grafcetParentNode, true);
				}
			}

			// Subscribed after the initial build so that later additions and removals of grafcet
			// elements reach the tree.
			grafcetPouController.GrafcetElementControllers.CollectionChanged += this.OnGrafcetElementControllersCollectionChanged;
		}

		private void AddGrafcetTransition(TransitionPouController transitionPouController, ITreeNodeViewModel parentNode, bool registerRung = true)
		{
			ITreeNodeViewModel grafcetTransitionFolderNode = parentNode.Children.Single((ITreeNodeViewModel n) => n.Type == ProgramTreeItemType.TransitionFolderNode);
			foreach (RungController rung in transitionPouController.Rungs)
			{
				// Each rung starts from a fresh position and tries successive Index values until
				// every transition rung node already in the folder passes position.Matches. It is
				// then inserted at that Index, or appended when Index is past the folder's end.
				TransitionRungPosition position = new TransitionRungPosition();
				bool isPlaced = false;
				while (!isPlaced)
				{
					IEnumerable<TransitionRungTreeItemViewModel> pouRungs = grafcetTransitionFolderNode.Children.OfType<TransitionRungTreeItemViewModel>();
					if (pouRungs.All(position.Matches))
					{
						if (position.Index < grafcetTransitionFolderNode.Children.Count)
						{
							grafcetTransitionFolderNode.Children.Insert(position.Index, new TransitionRungTreeItemViewModel(grafcetTransitionFolderNode, rung, transitionPouController, !base.ApplicationContext.IsConnected));
						}
						else
						{
							grafcetTransitionFolderNode.Children.Add(new TransitionRungTreeItemViewModel(grafcetTransitionFolderNode, rung, transitionPouController, !base.ApplicationContext.IsConnected));
						}

						isPlaced = true;
					}

					position.Index++;
				}
			}

			if (registerRung)
			{
				transitionPouController.Rungs.CollectionChanged += this.OnRungsCollectionChanged;
			}
		}

		/// <summary>
		/// Finds the handler subroutine by the input's SubroutineNumber. With no subroutine, the
		/// event node gets a null controller and no rung nodes or subscription; otherwise its rungs
		/// are listed in order and, if requested, their changes are followed.
		/// </summary>
		private void AddEventNode(DiscretInput diEvent, ITreeNodeViewModel parentNode, bool registerRungsChanged = true, bool select = false)
		{
			Subroutine subroutineToDebug = SubroutineHelper.FindSubroutineByName(diEvent.SubroutineNumber, null);
			EventNodeTreeItemViewModel eventParentNode;
			IlLadderController pouController = null;

			if (subroutineToDebug == null)
			{
				eventParentNode = new EventNodeTreeItemViewModel(parentNode, null, diEvent);
			}
			else
			{
				pouController = _programController.GetPouController(subroutineToDebug);
				eventParentNode = new EventNodeTreeItemViewModel(parentNode, pouController, diEvent);
			}

			parentNode.Children.Add(eventParentNode);

			int rungIdx = 0;
			if (pouController != null)
			{
				foreach (RungController rung in pouController.Rungs)
				{
					this.AddIlLadderRungNode(eventParentNode, rung, rungIdx);
					rungIdx++;
				}

				if (registerRungsChanged)
				{
					pouController.Rungs.CollectionChanged += this.OnRungsCollectionChanged;
				}
			}
		}

		/// <summary>
		/// Works like the discrete-input overload, but the event comes from a counter threshold and
		/// the counter is passed to the node as well.
		/// </summary>
		private void AddEventNode(Threshold threshold, HighSpeedCounter hsc, ITreeNodeViewModel parentNode, bool registerRungsChanged = true, bool select = false)
		{
			Subroutine subroutineToDebug = SubroutineHelper.FindSubroutineByName(threshold.SubroutineNumber, null);
			EventNodeTreeItemViewModel eventParentNode;
			IlLadderController pouController = null;

			if (subroutineToDebug == null)
			{
				eventParentNode = new EventNodeTreeItemViewModel(parentNode, null, threshold, hsc);
			}
			else
			{
				pouController = _programController.GetPouController(subroutineToDebug);
				eventParentNode = new EventNodeTreeItemViewModel(parentNode, pouController, threshold, hsc);
			}

			parentNode.Children.Add(eventParentNode);
			if (subroutineToDebug != null)
			{
				int rungIdx = 0;
				foreach (RungController rung in pouController.Rungs)
				{
					this.AddIlLadderRungNode(eventParentNode, rung, rungIdx);
					rungIdx++;
				}

				if (registerRungsChanged)
				{
					pouController.Rungs.CollectionChanged += this.OnRungsCollectionChanged;
				}
			}
		}

		/// <summary>
		/// Inserts at index when it lies inside the current children and appends otherwise. With 3
		/// children, index 1 goes before the current second node, while index 3 or -1 appends.
		/// During a full build index equals Count, so nodes end up in rung order.
		/// </summary>
		private void AddIlLadderRungNode(EventNodeTreeItemViewModel pouNode, RungController rungController, int index)
		{
			IlLadderRungTreeItemViewModel rungNode = new IlLadderRungTreeItemViewModel(pouNode, rungController, pouNode.PouController, !base.ApplicationContext.IsConnected);
			if (index >= 0 && index < pouNode.Children.Count)
			{
				pouNode.Children.Insert(index, rungNode);
			}
			else
			{
				pouNode.Children.Add(rungNode);
			}
		}

		/// <summary>
		/// Uses the same placement rule as the event-node overload, for an IL/ladder POU node.
		/// </summary>
		private void AddIlLadderRungNode(IlLadderPouTreeItemViewModel pouNode, RungController rungController, int index)
		{
			IlLadderRungTreeItemViewModel rungNode = new IlLadderRungTreeItemViewModel(pouNode, rungController, pouNode.PouController, !base.ApplicationContext.IsConnected);
			if (index >= 0 && index < pouNode.Children.Count)
			{
				pouNode.Children.Insert(index, rungNode);
			}
			else
			{
				pouNode.Children.Add(rungNode);
			}
		}

		/// <summary>
		/// The collection currently subscribed to, kept so its handler can be detached when another
		/// project's lists take its place.
		/// </summary>
		private System.Collections.ObjectModel.ObservableCollection<WatchListEntity> _watchLists;

		/// <summary>
		/// Follows the watch lists of the current project: its lists become the nodes of the watch lists
		/// (an upload or an Open makes another project current).
		/// </summary>
		private void SubscribeToWatchLists()
		{
			// The old handler is removed first so that a project which is no longer current cannot
			// change the tree. A Reset then clears the existing nodes before one node is added per
			// list.
			if (this._watchLists != null)
			{
				this._watchLists.CollectionChanged -= this.OnWatchListsCollectionChanged;
			}

			this._watchLists = this.CurrentProject.SoftwareConfiguration.WatchLists;
			this._watchLists.CollectionChanged += this.OnWatchListsCollectionChanged;
			this.OnWatchListsCollectionChanged(this._watchLists, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			foreach (WatchListEntity watchList in this._watchLists)
			{
				this.AddWatchListNode(watchList);
			}
		}

		private void OnWatchListsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Reset unsubscribes and drops every watch-list node. Any other action removes, for
			// each old list, the first node with the same name, then adds a node per new list and
			// expands the folder, so a replacement is handled as a removal plus an addition.
			if (e.Action == NotifyCollectionChangedAction.Reset)
			{
				foreach (ITreeNodeViewModel node in this._watchListsNode.Children)
				{
					node.UnsubscribeEvent();
				}

				this._watchListsNode.ClearAllChildren();
			}
			else
			{
				if (e.OldItems != null)
				{
					foreach (WatchListEntity oldWatchList in e.OldItems)
					{
						ITreeNodeViewModel nodeToBeRemoved = this._watchListsNode.Children.FirstOrDefault((ITreeNodeViewModel c) => c.Name == oldWatchList.Name);
						if (nodeToBeRemoved != null)
						{
							nodeToBeRemoved.UnsubscribeEvent();
							this._watchListsNode.Children.Remove(nodeToBeRemoved);
						}
					}
				}

				if (e.NewItems != null)
				{
					foreach (WatchListEntity wItem in e.NewItems)
					{
						this.AddWatchListNode(wItem);
						this._watchListsNode.IsExpanded = true;
					}
				}
			}
		}
	}
}
