/*
 * Watches the program workspace for text edits in IL/Ladder POUs and reports each start or end of
 * such an edit through TextBoxEditionChanging, tagged with a SuspendReason. Subscriptions are
 * layered: the POU controller collection, then each IlLadderController's rungs and POU view model,
 * then each rung's instruction lines and ladder elements. Collection-change handlers at each level
 * hook newly added children and unhook removed ones. Property handlers turn one flag change into
 * an editing state plus a reason. Only controllers added to PouControllers after construction are
 * hooked.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;

using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

using System;
using System.Collections.Specialized;
using System.ComponentModel;

using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors
{
	/// <summary>
	/// Consumers subscribe to TextBoxEditionChanging; the workspace controller's collection event
	/// keeps a reference to this instance for as long as that subscription exists.
	/// </summary>
	public class TextBoxEditionBehaviour : ITextBoxEditionMode
	{
		#region Fields
		#endregion Fields

		#region Properties
		#endregion Properties

		#region Constructors
		public TextBoxEditionBehaviour()
		{
			// Resolves the controller through the global service locator, so
			// ServiceLocator.Current must be configured before this constructor runs.
			var ProgramWorkspaceController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
			ProgramWorkspaceController.PouControllers.CollectionChanged += OnPoucollectionChanged;
		}
		#endregion Constructors

		#region Events
		public event EventHandler<TextBoxEditionModeEventArgs> TextBoxEditionChanging;
		#endregion

		#region Methods
		/// <summary>
		/// Same subscription as the parameterless constructor, but uses the controller passed in
		/// instead of resolving one.
		/// </summary>
		public TextBoxEditionBehaviour(IProgramWorkspaceController programWorkspaceController)
		{
			programWorkspaceController.PouControllers.CollectionChanged += OnPoucollectionChanged;
		}

		/// <summary>
		/// Reacts to POU controllers being added or removed, and ignores items that are not
		/// IlLadderController. Removed items are processed before added ones, so a Replace of a
		/// controller with itself ends with exactly one set of handlers.
		/// </summary>
		private void OnPoucollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.OldItems != null)
			{
				foreach (object item in e.OldItems)
				{
					IlLadderController ilLadder = item as IlLadderController;
					if (ilLadder != null)
					{
						// Rungs already present are hooked here directly, because their own add
						// events fired before this handler knew about them.
						foreach (RungController rung in ilLadder.Rungs)
						{
							foreach (LadderElementViewModel ladderElement in rung.LadderElements)
							{
								// Removing with a fresh delegate instance works because delegates
								// compare equal by target and method, so this detaches the handler
								// added earlier.
								ladderElement.PropertyChanged -= new PropertyChangedEventHandler(OnLadderElementPropertyChanged);
							}

							foreach (InstructionLineViewModel instruction in rung.InstructionLines)
							{
								instruction.PropertyChanged -= new PropertyChangedEventHandler(OnInstructionPropertyChanged);
							}

							rung.PropertyChanged -= new PropertyChangedEventHandler(OnRungPropertyChanged);
							rung.InstructionLines.CollectionChanged -= new NotifyCollectionChangedEventHandler(OnInstructionLinesCollectionChanged);
							rung.LadderElements.CollectionChanged -= new NotifyCollectionChangedEventHandler(OnLadderElementsCollectionChanged);
						}

						((ViewModelBase)ilLadder.PouViewModel).PropertyChanged -= new PropertyChangedEventHandler(OnPouViewModelPropertyChanged);
						// Detaching from the rung collection stops OnRungsCollectionChanged from
						// hooking rungs of a POU that has left the workspace.
						ilLadder.Rungs.CollectionChanged -= new NotifyCollectionChangedEventHandler(OnRungsCollectionChanged);
					}
				}
			}

			if (e.NewItems != null)
			{
				foreach (object item in e.NewItems)
				{
					IlLadderController ilLadder = item as IlLadderController;
					if (ilLadder != null)
					{
						foreach (RungController rung in ilLadder.Rungs)
						{
							foreach (LadderElementViewModel ladderElement in rung.LadderElements)
							{
								ladderElement.PropertyChanged += new PropertyChangedEventHandler(OnLadderElementPropertyChanged);
							}

							foreach (InstructionLineViewModel instruction in rung.InstructionLines)
							{
								instruction.PropertyChanged += new PropertyChangedEventHandler(OnInstructionPropertyChanged);
							}

							rung.PropertyChanged += new PropertyChangedEventHandler(OnRungPropertyChanged);
							rung.InstructionLines.CollectionChanged += new NotifyCollectionChangedEventHandler(OnInstructionLinesCollectionChanged);
							rung.LadderElements.CollectionChanged += new NotifyCollectionChangedEventHandler(OnLadderElementsCollectionChanged);
						}

						// Lets rungs added to or removed from this POU later be hooked or unhooked
						// by OnRungsCollectionChanged.
						ilLadder.Rungs.CollectionChanged += new NotifyCollectionChangedEventHandler(OnRungsCollectionChanged);
						((ViewModelBase)ilLadder.PouViewModel).PropertyChanged += new PropertyChangedEventHandler(OnPouViewModelPropertyChanged);
					}
				}
			}
		}

		/// <summary>
		/// Applies the per-rung wiring of OnPoucollectionChanged to rungs added to or removed from
		/// an already hooked POU; items that are not RungController are skipped.
		/// </summary>
		private void OnRungsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.OldItems != null)
			{
				foreach (object item in e.OldItems)
				{
					RungController rung = item as RungController;
					if (rung != null)
					{
						foreach (LadderElementViewModel ladderElt in rung.LadderElements)
						{
							ladderElt.PropertyChanged -= new PropertyChangedEventHandler(OnLadderElementPropertyChanged);
						}

						foreach (InstructionLineViewModel instruction in rung.InstructionLines)
						{
							instruction.PropertyChanged -= new PropertyChangedEventHandler(OnInstructionPropertyChanged);
						}

						rung.PropertyChanged -= new PropertyChangedEventHandler(OnRungPropertyChanged);
						rung.InstructionLines.CollectionChanged -= new NotifyCollectionChangedEventHandler(OnInstructionLinesCollectionChanged);
						rung.LadderElements.CollectionChanged -= new NotifyCollectionChangedEventHandler(OnLadderElementsCollectionChanged);
					}
				}
			}

			if (e.NewItems != null)
			{
				foreach (object item in e.NewItems)
				{
					RungController rung = item as RungController;
					if (rung != null)
					{
						foreach (LadderElementViewModel ladderElt in rung.LadderElements)
						{
							ladderElt.PropertyChanged += new PropertyChangedEventHandler(OnLadderElementPropertyChanged);
						}

						foreach (InstructionLineViewModel instruction in rung.InstructionLines)
						{
							instruction.PropertyChanged += new PropertyChangedEventHandler(OnInstructionPropertyChanged);
						}

						// Watching both child collections lets lines and elements added inside
						// this rung later be hooked too.
						rung.LadderElements.CollectionChanged += new NotifyCollectionChangedEventHandler(OnLadderElementsCollectionChanged);
						rung.InstructionLines.CollectionChanged += new NotifyCollectionChangedEventHandler(OnInstructionLinesCollectionChanged);
						rung.PropertyChanged += new PropertyChangedEventHandler(OnRungPropertyChanged);
					}
				}
			}
		}

		/// <summary>
		/// The foreach casts every item, so ladder element collections must hold only
		/// LadderElementViewModel instances or an InvalidCastException is thrown.
		/// </summary>
		private void OnLadderElementsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.OldItems != null)
			{
				foreach (LadderElementViewModel ladderElt in e.OldItems)
				{
					ladderElt.PropertyChanged -= new PropertyChangedEventHandler(OnLadderElementPropertyChanged);
				}
			}

			if (e.NewItems != null)
			{
				foreach (LadderElementViewModel ladderElt in e.NewItems)
				{
					ladderElt.PropertyChanged += new PropertyChangedEventHandler(OnLadderElementPropertyChanged);
				}
			}
		}

		/// <summary>
		/// Keeps instruction-line handlers in step as lines are added to or removed from an already
		/// hooked rung; every item must be an InstructionLineViewModel.
		/// </summary>
		private void OnInstructionLinesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.OldItems != null)
			{
				foreach (InstructionLineViewModel instruction in e.OldItems)
				{
					instruction.PropertyChanged -= new PropertyChangedEventHandler(OnInstructionPropertyChanged);
				}
			}

			if (e.NewItems != null)
			{
				foreach (InstructionLineViewModel instruction in e.NewItems)
				{
					instruction.PropertyChanged += new PropertyChangedEventHandler(OnInstructionPropertyChanged);
				}
			}
		}
		/// <summary>
		/// Only the two POU editing flags raise the event; every other property change is ignored.
		/// </summary>
		private void OnPouViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			//is POU name or POU "comment" modified ?
			if (e.PropertyName.Equals("IsPouCommentChanging") ||
				e.PropertyName.Equals("IsPouNameChanging"))
			{
				PouViewModel pouViewModel = sender as PouViewModel;
				if (pouViewModel != null)
				{
					// isEditing covers both flags, so it tells whether any POU text box is still
					// being edited, while reason names only the flag that changed. For example,
					// ending a name edit while the comment edit is still open gives isEditing true
					// with reason Name_Pou.
					bool isEditing = pouViewModel.IsPouCommentChanging || pouViewModel.IsPouNameChanging;
					SuspendReason reason = SuspendReason.None;
					if(e.PropertyName.Equals("IsPouNameChanging"))
					{
						reason = SuspendReason.Name_Pou;
					}
					else if (e.PropertyName.Equals("IsPouCommentChanging"))
					{
						reason = SuspendReason.Description_Pou;
					}
					// if any textbox is modified inside this POU => raise event
					if (TextBoxEditionChanging != null)
					{
						// Subscribers run synchronously on the thread that changed the property.
						TextBoxEditionChanging.Invoke(this, new TextBoxEditionModeEventArgs(isEditing, reason));
					}
				}
			}
		}

		// handles rung comment
		private void OnRungPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			//is rung comment modified ?
			if (e.PropertyName.Equals("IsCommentChanging") ||
				e.PropertyName.Equals("IsRenamed") ||
				e.PropertyName.Equals("IsLabelRenumbered"))
			{
				// Senders that are not RungController raise nothing.
				RungController rungController = sender as RungController;
				if (rungController != null)
				{
					// As with the POU, isEditing stays true while any of the three rung flags is
					// set. For example, IsRenamed turning false while IsCommentChanging is still
					// true gives isEditing true with reason Name_Rung.
					bool isEditing = rungController.IsCommentChanging || rungController.IsRenamed || rungController.IsLabelRenumbered;

					SuspendReason reason = SuspendReason.None;
					if (e.PropertyName.Equals("IsCommentChanging"))
					{
						reason = SuspendReason.Description_Rung;
					}
					else if (e.PropertyName.Equals("IsRenamed"))
					{
						reason = SuspendReason.Name_Rung;
					}
					else if(e.PropertyName.Equals("IsLabelRenumbered"))
					{
						reason = SuspendReason.Renumber_Rung;
					}

					// if any textbox is modified inside this POU => raise event
					if (TextBoxEditionChanging != null)
					{
						TextBoxEditionChanging.Invoke(this, new TextBoxEditionModeEventArgs(isEditing, reason));
					}
				}
			}
		}
		
		// handles operator name on RHS of an instruction : ex : the "name" portion of : LD name //comment
		private void OnLadderElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName.Equals("EditionIndex"))
			{
				LadderElementViewModel ladderElementViewModel = sender as LadderElementViewModel;
				if (ladderElementViewModel != null)
				{
					// EditionIndex 0 means no edit. Values 1, 2 and 3 pick
					// Instruction_LD_ElementViewModel, Instruction_EN_ElementViewModel and
					// Instruction_ENO_ElementViewModel. Any other positive value reports editing
					// with reason None, and a negative value reports no edit.
					bool isEditing = ladderElementViewModel.EditionIndex > 0;
					SuspendReason reason = SuspendReason.None;
					if (ladderElementViewModel.EditionIndex == 1)
					{
						reason = SuspendReason.Instruction_LD_ElementViewModel;
					}
					if (ladderElementViewModel.EditionIndex == 2)
					{
						reason = SuspendReason.Instruction_EN_ElementViewModel;
					}
					if (ladderElementViewModel.EditionIndex == 3)
					{
						reason = SuspendReason.Instruction_ENO_ElementViewModel;
					}

					if (TextBoxEditionChanging != null)
					{
						TextBoxEditionChanging.Invoke(this, new TextBoxEditionModeEventArgs(isEditing, reason));
					}
				}
			}
		}

		// LD, instruction TEXT and comment Text
		private void OnInstructionPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName.Equals("IsEditing") ||
				e.PropertyName.Equals("IsEditingComment"))
			{
				InstructionLineViewModel instructionLine = sender as InstructionLineViewModel;
				if (instructionLine != null)
				{
					// Each flag is reported on its own: the event carries only the changed flag's
					// value, unlike the combined state in the POU and rung handlers, and the
					// reason becomes None when that edit ends.
					if (e.PropertyName.Equals("IsEditing"))
					{
						bool isEditing = instructionLine.IsEditing;
						SuspendReason reason = isEditing ? SuspendReason.Instruction_Name : SuspendReason.None;
						if (TextBoxEditionChanging != null)
						{
							TextBoxEditionChanging.Invoke(this, new TextBoxEditionModeEventArgs(isEditing, reason));
						}
					}
					else
					{
						bool isEditing = instructionLine.IsEditingComment;
						SuspendReason reason = isEditing ? SuspendReason.Instruction_Comment : SuspendReason.None;
						if (TextBoxEditionChanging != null)
						{
							TextBoxEditionChanging.Invoke(this, new TextBoxEditionModeEventArgs(isEditing, reason));
						}
					}
				}
			}
		}

		#endregion Methods
	}
}
