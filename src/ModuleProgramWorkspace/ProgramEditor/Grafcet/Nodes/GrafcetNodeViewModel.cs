/*
 * Provides the node side of a GoXam Grafcet diagram. GrafcetNodeViewModel keys each node by its
 * element id and sets its category from the element type name. Row and Column start at -1, meaning
 * not yet placed, and raise change notifications that GrafcetLinkViewModel listens to. Each column
 * update or reset request runs its abstract hook between StackCannotUpdateLayout and
 * UnstackCannotUpdateLayout on the shared IGrafcetActions. GrafcetNodeWithInternalLinkViewModel
 * adds a pair of internal ports joined by a link registered through those actions.
 * GrafcetSingleInputMultipleOutput adds one input port and a collection of output ports, one per
 * target node, which CreateLink and RemoveLink maintain.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Northwoods.GoXam.Model;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes
{
	public abstract class GrafcetNodeViewModel : GraphLinksModelNodeData<string>, IDisposable, IReleaseEvent
	{
		/// <summary>
		/// Stays null when the node is built with the constructor that takes no presenter.
		/// </summary>
		private readonly GrafcetPresenter _presenter;
		protected readonly IGrafcetElement _grafcetElement;
		protected readonly IGrafcetActions _grafcetActions;
		private int _column;
		private int _row;
		private bool _editionMode;
		private readonly int _width;
		private readonly int _height;
		private bool _isTemporaryAdded;
		private bool _isGhostNode;
		private bool _isInvisibleNode;

	    public GrafcetPresenter Presenter
		{
			get
			{
				return _presenter;
			}
		}

		public GrafcetElementType GrafcetElementType
		{
			get
			{
				return _grafcetElement.ElementType;
			}
		}

		public IGrafcetElement GrafcetElement
		{
			get
			{
				return _grafcetElement;
			}
		}

		public int Row
		{
			get
			{
				return _row;
			}
			protected set
			{
				if (_row != value)
				{
					int oldValue = _row;
					_row = value;
					// GrafcetLinkViewModel listens for "Row" on both of its end nodes to recompute
					// whether the link goes up.
					RaisePropertyChanged("Row", oldValue, _row);
				}
			}
		}

		public int Column
		{
			get
			{
				return _column;
			}
			protected set
			{
				if (_column != value)
				{
					int oldValue = _column;
					_column = value;
					RaisePropertyChanged("Column", oldValue, _column);
				}
			}
		}

		public bool EditionMode
		{
			get
			{
				return _editionMode;
			}
			set
			{
				if (_editionMode != value)
				{
					_editionMode = value;
					// The value only changes when it differs, so its negation is the old value.
					// The same holds for the other boolean setters below.
					RaisePropertyChanged("EditionMode", !_editionMode, _editionMode);
				}
			}
		}

		public int Width
		{
			get
			{
				return _width;
			}
		}

		public int Height
		{
			get
			{
				return _height;
			}
		}

		public bool IsTemporaryAdded
		{
			get
			{
				return _isTemporaryAdded;
			}
			set
			{
				if (_isTemporaryAdded != value)
				{
					_isTemporaryAdded = value;
					RaisePropertyChanged("IsTemporaryAdded", !_isTemporaryAdded, _isTemporaryAdded);
				}
			}
		}

		public bool IsGhostNode
		{
			get
			{
				return _isGhostNode;
			}
			set
			{
				if (_isGhostNode != value)
				{
					_isGhostNode = value;
					RaisePropertyChanged("IsGhostNode", !_isGhostNode, _isGhostNode);
				}
			}
		}

		public bool IsInvisibleNode
		{
			get
			{
				return _isInvisibleNode;
			}
			set
			{
				if (_isInvisibleNode != value)
				{
					_isInvisibleNode = value;
					RaisePropertyChanged("IsInvisibleNode", !_isInvisibleNode, _isInvisibleNode);
				}
			}
		}

		protected GrafcetNodeViewModel(IGrafcetElement grafcetElement, IGrafcetActions actions, int height, int width)
		{
			_grafcetElement = grafcetElement;
            // The key is the element id as a string, the same string GrafcetLinkViewModel uses for
            // its From and To.
            Key = grafcetElement.Id.ToString();
			Category = GrafcetElementType.ToString();
			_grafcetActions = actions;
			_height = height;
			_width = width;
			// -1 marks a node not yet placed. GrafcetLinkViewModel skips direction logic while the
			// source Row is still -1.
			_row = -1;
			_column = -1;
			// Routes the node's own property notifications to the virtual handler so subclasses
			// can react to changes of their own properties.
			PropertyChanged += OnPropertyChanged;
		}

		protected GrafcetNodeViewModel(IGrafcetElement grafcetElement, IGrafcetActions actions, GrafcetPresenter presenter, int height, int width) : this(grafcetElement, actions, height, width)
		{
			_presenter = presenter;
		}

		protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Subclass cleanup runs first, and then the self-subscription made in the constructor is
		/// detached.
		/// </summary>
		public void Dispose()
		{
			UnsubscribeEvent();
			PropertyChanged -= OnPropertyChanged;
			GC.SuppressFinalize(this);
		}

		public void OnResetTransitionColumnRequested()
		{
			// Each request brackets its hook between a "cannot update layout" push and the
			// matching pop, so layout is held back while the columns change.
			SetCanUpdateLayout(false);
			ResetTransitionColumn();
			SetCanUpdateLayout(true);
		}

		public void OnUpdateTransitionColumnRequested(PortPriorityEnum priority)
		{
			SetCanUpdateLayout(false);
			UpdateTransitionColumn(priority);
			SetCanUpdateLayout(true);
		}

		public void OnResetPortColumnRequested()
		{
			SetCanUpdateLayout(false);
			ResetPortColumn();
			SetCanUpdateLayout(true);
		}

		public void OnUpdatePortColumnRequested(PortPriorityEnum priority)
		{
			SetCanUpdateLayout(false);
			UpdatePortColumn(priority);
			SetCanUpdateLayout(true);
		}

		/// <summary>
		/// false calls StackCannotUpdateLayout and true calls UnstackCannotUpdateLayout, so calls
		/// with false and true must come in pairs.
		/// </summary>
		private void SetCanUpdateLayout(bool canUpdate)
		{
			if (!canUpdate)
			{
				_grafcetActions.StackCannotUpdateLayout();
				return;
			}
			_grafcetActions.UnstackCannotUpdateLayout();
		}

		public abstract void UnsubscribeEvent();
		public abstract void OnUpdateLayoutRequested();
		public abstract void OnCreateLinksRequested();
		public abstract GrafcetPortViewModel GetInputPortViewModel(GrafcetNodeViewModel sourceViewModel, int desiredColumn, bool force);
		public abstract GrafcetPortViewModel GetOutputPortViewModel(GrafcetNodeViewModel sourceViewModel, int desiredColumn, bool force);
		protected abstract void ResetTransitionColumn();
		protected abstract void UpdateTransitionColumn(PortPriorityEnum priority);
		protected abstract void ResetPortColumn();
		protected abstract void UpdatePortColumn(PortPriorityEnum priority);
	}

	public abstract class GrafcetNodeWithInternalLinkViewModel : GrafcetNodeViewModel
	{
		/// <summary>
		/// Backs a Width that hides the base class's read-only Width, which this class sets to 0
		/// through its constructor. Code reading Width through a GrafcetNodeViewModel reference
		/// still gets 0.
		/// </summary>
		private int _width;
		private readonly GrafcetPortViewModel _grafcetInternalOutputPortViewModel;
		private readonly GrafcetPortViewModel _grafcetInternalInputPortViewModel;

	    public int Width
		{
			get
			{
				return _width;
			}
			set
			{
				int oldValue = _width;
				if (value != _width)
				{
					_width = value;
					OnPropertyChanged(new ModelChangedEventArgs("Width", null, oldValue, _width));
				}
			}
		}

		public GrafcetPortViewModel GrafcetInternalInputPortViewModel
		{
			get
			{
				return _grafcetInternalInputPortViewModel;
			}
		}

		public GrafcetPortViewModel GrafcetInternalOutputPortViewModel
		{
			get
			{
				return _grafcetInternalOutputPortViewModel;
			}
		}

		protected GrafcetNodeWithInternalLinkViewModel(IGrafcetElement grafcetElement, IGrafcetActions grafcetActions, int height) : base(grafcetElement, grafcetActions, height, 0)
		{
			_grafcetInternalInputPortViewModel = new GrafcetPortViewModel(this);
			_grafcetInternalOutputPortViewModel = new GrafcetPortViewModel(this);
			// The internal link is registered as soon as the node is constructed, from the
			// internal input port to the internal output port.
			_grafcetActions.AddLink(_grafcetInternalInputPortViewModel, _grafcetInternalOutputPortViewModel);
		}

		public override void UnsubscribeEvent()
		{
			// Removes the internal link, identifying it by its internal input port.
			_grafcetActions.RemoveLink(_grafcetInternalInputPortViewModel);
		}
	}

	public abstract class GrafcetSingleInputMultipleOutput : GrafcetNodeWithInternalLinkViewModel, IGrafcetSingleInputPort, IGrafcetMultipleOutputPort
	{
		/// <summary>
		/// Holds one output port per target node. Each port's ParentElement is the target's view
		/// model, which is how CreateLink and RemoveLink find it.
		/// </summary>
		private readonly System.Collections.ObjectModel.ObservableCollection<GrafcetPortViewModel> _grafcetOutputPortViewModel;
		private readonly GrafcetPortViewModel _grafcetInputPortViewModel;

        public System.Collections.ObjectModel.ObservableCollection<GrafcetPortViewModel> GrafcetOutputPortViewModel
		{
			get
			{
				return _grafcetOutputPortViewModel;
			}
		}

		public GrafcetPortViewModel GrafcetInputPortViewModel
		{
			get
			{
				return _grafcetInputPortViewModel;
			}
		}

		protected GrafcetSingleInputMultipleOutput(IGrafcetElement grafcetElement, IGrafcetActions grafcetActions, int height) : base(grafcetElement, grafcetActions, height)
		{

            _grafcetOutputPortViewModel = new System.Collections.ObjectModel.ObservableCollection<GrafcetPortViewModel>();
			_grafcetInputPortViewModel = new GrafcetPortViewModel(this);
		}

		protected override void ResetPortColumn()
		{
			// Asks this node again for its input port, with the input port's parent as the source.
			// The result is discarded. A source that has an internal link passes the port's own
			// column, and any other source passes the parent node's column.
			if (GrafcetInputPortViewModel != null && GrafcetInputPortViewModel.ParentElement != null)
			{
			    var grafcetNodeWithInternalLinkViewModel = GrafcetInputPortViewModel.ParentElement as GrafcetNodeWithInternalLinkViewModel;
			    if (grafcetNodeWithInternalLinkViewModel != null)
			    {
			        GetInputPortViewModel(GrafcetInputPortViewModel.ParentElement, GrafcetInputPortViewModel.Column, false);
			    }
			    else
			    {
			        GetInputPortViewModel(GrafcetInputPortViewModel.ParentElement, GrafcetInputPortViewModel.ParentElement.Column, false);
			    }
			}
		}

		protected void RemoveLink(IGrafcetElement grafcetElement)
		{
			GrafcetNodeViewModel viewModel = _grafcetActions.GetViewModel(grafcetElement);
			// Finds the output port aimed at the target node. If there is none, nothing is
			// removed. The link is removed before the port leaves the collection.
			GrafcetPortViewModel grafcetPortViewModel = _grafcetOutputPortViewModel.FirstOrDefault((GrafcetPortViewModel p) =>
			{
				return p.ParentElement == viewModel;
			});
			if (grafcetPortViewModel != null)
			{
				_grafcetActions.RemoveLink(grafcetPortViewModel);
				_grafcetOutputPortViewModel.Remove(grafcetPortViewModel);
			}
		}

		/// <summary>
		/// I add a output link to another graphical element
		/// </summary>
		/// <param name="grafcetElement">the graphical element to link on</param>
		protected void CreateLink(IGrafcetElement grafcetElement)
		{
			GrafcetNodeViewModel viewModel = _grafcetActions.GetViewModel(grafcetElement);
			// Asks the target for its input port, passing this node's input column as the desired
			// column, so that the output port can take the column the target settles on.
			GrafcetPortViewModel outputPortViewModel = viewModel.GetInputPortViewModel(this, _grafcetInputPortViewModel.Column, false);
			GrafcetPortViewModel grafcetPortViewModel = _grafcetOutputPortViewModel.FirstOrDefault((GrafcetPortViewModel p) =>
			{
				return p.ParentElement == viewModel;
			});
		    if (grafcetPortViewModel != null)
		    {
		        // An output port already aimed at this target is reused and moved to the target
		        // port's column, so there is never more than one output port per target.
		        grafcetPortViewModel.Column = outputPortViewModel.Column;
		    }
		    else
		    {
		        grafcetPortViewModel = new GrafcetPortViewModel(this, outputPortViewModel.Column, viewModel);
		        _grafcetOutputPortViewModel.Add(grafcetPortViewModel);
		    }
		    _grafcetActions.AddLink(grafcetPortViewModel, outputPortViewModel);
			// Once the link has been added, the subclass relayouts the node with its current set
			// of output ports.
			OnUpdateLayoutRequested();
		}
	}
}
