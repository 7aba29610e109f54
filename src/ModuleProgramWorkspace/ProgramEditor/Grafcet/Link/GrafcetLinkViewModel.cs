/*
 * Holds the data for one GoXam graph link between two Grafcet node view models. Its From and To
 * keys are the nodes' element ids, and FromPort and ToPort are the port ids, all as strings. The
 * constructor subscribes to PropertyChanged on both end nodes. Any "Row" change on either end
 * recomputes GoUp, and GoUp in turn drives Corner, each raising a model change notification.
 * UnsubscribeEvent detaches both handlers and must be called when the link is dropped, because
 * until then the nodes' events keep references to this link.
 */
using System.ComponentModel;
using Northwoods.GoXam.Model;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Link
{
	public class GrafcetLinkViewModel : GraphLinksModelLinkData<string, string>, IReleaseEvent
	{
		private readonly GrafcetNodeViewModel _fromGrafcetNodeViewModel;
		private readonly GrafcetNodeViewModel _toGrafcetNodeViewModel;
		private bool _goUp;
		private bool _isMoving;
		/// <summary>
		/// True when both ports belong to the same node view model, as for the link a
		/// GrafcetNodeWithInternalLinkViewModel creates between its own two internal ports.
		/// </summary>
		private readonly bool _isInternalLink;
		private int _corner;
		private bool _isGhostLink;
	    public GrafcetNodeViewModel FromGrafcetNodeViewModel
		{
			get
			{
				return _fromGrafcetNodeViewModel;
			}
		}

		public GrafcetNodeViewModel ToGrafcetNodeViewModel
		{
			get
			{
				return _toGrafcetNodeViewModel;
			}
		}

		public bool IsSelected { get; set; }

		public bool GoUp
		{
			get
			{
				return _goUp;
			}
			private set
			{
				if (_goUp != value)
				{
					bool oldValue = _goUp;
					_goUp = value;
					// Corner follows GoUp: 0 for an upward link, 4 otherwise. Corner is set first,
					// so its notification is raised before the one for GoUp.
					Corner = _goUp ? 0 : 4;
					OnPropertyChanged(new ModelChangedEventArgs("GoUp", this, oldValue, _goUp));
				}
			}
		}

		public bool IsMoving
		{
			get
			{
				return _isMoving;
			}
			set
			{
				if (_isMoving != value)
				{
					bool oldValue = _isMoving;
					_isMoving = value;
					OnPropertyChanged(new ModelChangedEventArgs("IsMoving", this, oldValue, _isMoving));
				}
			}
		}

		public bool IsInternalLink
		{
			get
			{
				return _isInternalLink;
			}
		}

		public int Corner
		{
			get
			{
				return _corner;
			}
			private set
			{
				if (_corner != value)
				{
					int oldValue = _corner;
					_corner = value;
					OnPropertyChanged(new ModelChangedEventArgs("Corner", this, oldValue, _corner));
				}
			}
		}

		public string Id
		{
			get
			{
				// The two keys are joined with no separator, so keys "12" and "3" give the same Id
				// as keys "1" and "23".
				return From + To;
			}
		}

		public bool IsSelectable
		{
			get
			{
				return !IsInternalLink;
			}
		}

		public bool IsDeletable
		{
			get
			{
				// Only two shapes of link can be deleted: from an AND fork into a step, and from a
				// step into an AND junction. Since && binds tighter than ||, each pair is tested
				// as a unit.
				return ToGrafcetNodeViewModel is GrafcetStepNodeViewModel && FromGrafcetNodeViewModel is GrafcetAndForkNodeViewModel || ToGrafcetNodeViewModel is GrafcetAndJunctionNodeViewModel && FromGrafcetNodeViewModel is GrafcetStepNodeViewModel;
			}
		}

		public bool IsGhostLink
		{
			get
			{
				return _isGhostLink;
			}
			set
			{
				if (_isGhostLink != value)
				{
					_isGhostLink = value;
					// The flag only changes when the new value differs, so its negation is the old
					// value.
					RaisePropertyChanged("IsGhostLink", !_isGhostLink, _isGhostLink);
				}
			}
		}

		public bool IsTemporaryAdded
		{
			get;
			set;
		}

		public GrafcetLinkViewModel(Port.GrafcetPortViewModel from, Port.GrafcetPortViewModel to)
		{
			From = from.NodeElement.GrafcetElement.Id.ToString();
			FromPort = from.Id.ToString();
			To = to.NodeElement.GrafcetElement.Id.ToString();
			ToPort = to.Id.ToString();
			_fromGrafcetNodeViewModel = from.NodeElement;
			_fromGrafcetNodeViewModel.PropertyChanged += OnFromGrafcetNodeViewModelPropertyChanged;
			_toGrafcetNodeViewModel = to.NodeElement;
			_toGrafcetNodeViewModel.PropertyChanged += OnToGrafcetNodeViewModelPropertyChanged;
			_isInternalLink = _fromGrafcetNodeViewModel == _toGrafcetNodeViewModel;
			// The fields start as Corner 4 and GoUp false. UpdateLinkDirection therefore raises
			// notifications only when it finds an upward link, which flips Corner to 0.
			_corner = 4;
			UpdateLinkDirection();
		}

		private void UpdateLinkDirection()
		{
			// Direction is computed only once the source node is placed, which the code tests as a
			// Row other than the constructor default of -1, and when at least one end is a step or
			// an initial step. In every other case the link goes down.
			if (FromGrafcetNodeViewModel.Row != -1 && (FromGrafcetNodeViewModel.GrafcetElementType == Entities.Program.NewProgramModel.Pou.Grafcet.GrafcetElementType.InitialStep || ToGrafcetNodeViewModel.GrafcetElementType == Entities.Program.NewProgramModel.Pou.Grafcet.GrafcetElementType.InitialStep || ToGrafcetNodeViewModel.GrafcetElementType == Entities.Program.NewProgramModel.Pou.Grafcet.GrafcetElementType.Step || FromGrafcetNodeViewModel.GrafcetElementType == Entities.Program.NewProgramModel.Pou.Grafcet.GrafcetElementType.Step))
			{
			    // This test picks between a strict and a non-strict comparison of the two rows.
			    // The strict form applies to links from an initial step, links from a step to
			    // anything except an OR fork internal node, final step or initial step, and links
			    // into a step from anything except AND junction or AND fork internal nodes. For
			    // example, step row 3 to step row 3 gives GoUp false, while step row 3 to an OR
			    // fork internal node at row 3 gives true.
			    if (_fromGrafcetNodeViewModel.GrafcetElementType == Entities.Program.NewProgramModel.Pou.Grafcet.GrafcetElementType.InitialStep || (_fromGrafcetNodeViewModel.GrafcetElementType == Entities.Program.NewProgramModel.Pou.Grafcet.GrafcetElementType.Step && _toGrafcetNodeViewModel.GrafcetElementType != Entities.Program.NewProgramModel.Pou.Grafcet.GrafcetElementType.OrForkInternalNode && _toGrafcetNodeViewModel.GrafcetElementType != Entities.Program.NewProgramModel.Pou.Grafcet.GrafcetElementType.FinalStep && _toGrafcetNodeViewModel.GrafcetElementType != Entities.Program.NewProgramModel.Pou.Grafcet.GrafcetElementType.InitialStep || _toGrafcetNodeViewModel.GrafcetElementType == Entities.Program.NewProgramModel.Pou.Grafcet.GrafcetElementType.Step && _fromGrafcetNodeViewModel.GrafcetElementType != Entities.Program.NewProgramModel.Pou.Grafcet.GrafcetElementType.AndJunctionInternalNode && _fromGrafcetNodeViewModel.GrafcetElementType != Entities.Program.NewProgramModel.Pou.Grafcet.GrafcetElementType.AndForkInternalNode))
				{
					GoUp = FromGrafcetNodeViewModel.Row > ToGrafcetNodeViewModel.Row;
				}
				else
				{
					GoUp = FromGrafcetNodeViewModel.Row >= ToGrafcetNodeViewModel.Row;
				}
			}
			else
			{
				GoUp = false;
			}
		}

		/// <summary>
		/// Both end handlers call the same recomputation, because the direction depends on the rows
		/// of both nodes.
		/// </summary>
		private void OnToGrafcetNodeViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			if (args.PropertyName == "Row")
			{
				UpdateLinkDirection();
			}
		}

		private void OnFromGrafcetNodeViewModelPropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			if (args.PropertyName == "Row")
			{
				UpdateLinkDirection();
			}
		}

		public override void OnPropertyChanged(ModelChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
		}

		/// <summary>
		/// Removes the handlers added in the constructor. Without this call, the end nodes keep the
		/// link alive and keep recomputing its direction.
		/// </summary>
		public void UnsubscribeEvent()
		{
			_fromGrafcetNodeViewModel.PropertyChanged -= OnFromGrafcetNodeViewModelPropertyChanged;
			_toGrafcetNodeViewModel.PropertyChanged -= OnToGrafcetNodeViewModelPropertyChanged;
		}
	}
}
