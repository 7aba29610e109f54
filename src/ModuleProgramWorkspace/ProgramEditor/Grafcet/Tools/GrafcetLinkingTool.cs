#region using directives

using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism;
using Microsoft.Practices.ServiceLocation;
using Northwoods.GoXam;
using Northwoods.GoXam.PartManager;
using Northwoods.GoXam.Tool;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Features;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;
using GrafcetElementType = JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet.GrafcetElementType;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Tools
{
	/// <summary>
	///     The <see cref="GrafcetLinkingTool" /> class.
	/// </summary>
	public class GrafcetLinkingTool : LinkingTool
	{
		private Guid? _lastValidStartPort;
		private Guid? _lastValidEndPort;
		private LinkCreationGhost _linkCreationGhost;
		private GrafcetPresenter Presenter
		{
			get { return Diagram.Model as GrafcetPresenter; }
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="GrafcetLinkingTool" /> class.
		/// </summary>
		public GrafcetLinkingTool()
		{
		}

		/// <summary>
		///     The do start.
		/// </summary>
		public override void DoStart()
		{
			_linkCreationGhost = new LinkCreationGhost(Presenter);
			base.DoStart();
		}

		public override void DoDeactivate()
		{
			base.DoDeactivate();
			Diagram.Cursor = null;

			_linkCreationGhost.Dispose();
			_linkCreationGhost = null;
		}

		/// <summary>
		///     Accepts a link, if all is OK
		/// </summary>
		public override void DoMouseUp()
		{
			bool currentValueUndoRecording = ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable;
			ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable = false;

			//The validation service is not activated here, because this is only a ghost link.
			ServiceLocator.Current.GetInstance<IProgramValidationService>().DisableValidation = true;
			_linkCreationGhost.ResetPreviousAddition();
			ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable = currentValueUndoRecording;
			ServiceLocator.Current.GetInstance<IProgramValidationService>().DisableValidation = false;

			// reset for the next link creation
			_lastValidStartPort = null;
			_lastValidEndPort = null;

			Diagram.Panel.StopAutoScroll();

			base.DoMouseUp();
		}

		public override void DoMouseMove()
		{
			base.DoMouseMove();

			bool pourComplet = false;

			//store recording actions state and stop action recording
			bool currentValueUndoRecording = ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable;
			ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable = false;

			//The validation service is not activated here, because this is only a ghost link.
			ServiceLocator.Current.GetInstance<IProgramValidationService>().DisableValidation = true;

			//Only shows link if both ports are set to avoid showing only first link's extremity at the beginning.
			if (StartPort != null && TargetPort != null)
			{
				PartBinding fromPB = StartPort.DataContext as PartBinding;
				PartBinding toPB = TargetPort.DataContext as PartBinding;

				if (fromPB != null && toPB != null)
				{
					GrafcetNodeViewModel fromElementViewModel;
					GrafcetNodeViewModel toElementViewModel;

					bool validLink;

					if (Forwards)
					{
						fromElementViewModel = fromPB.Node.Data as GrafcetNodeViewModel;
						toElementViewModel = toPB.Node.Data as GrafcetNodeViewModel;

						validLink = IsValidLink(fromPB.Node, null, toPB.Node, null);
					}
					else
					{
						fromElementViewModel = toPB.Node.Data as GrafcetNodeViewModel;
						toElementViewModel = fromPB.Node.Data as GrafcetNodeViewModel;

						validLink = IsValidLink(toPB.Node, null, fromPB.Node, null);
					}

					if (validLink && fromElementViewModel != null && Presenter.GrafcetController.Pou.Elements.Any(e => e.Id == fromElementViewModel.GrafcetElement.Id))
					{
						// find the start and end node
						if (toElementViewModel != null && Presenter.GrafcetController.Pou.Elements.Any(e => e.Id == toElementViewModel.GrafcetElement.Id))
						{
							//If the link has changed then redraw. Else do not redraw.
							if (_lastValidStartPort != fromElementViewModel.GrafcetElement.Id ||
							    _lastValidEndPort != toElementViewModel.GrafcetElement.Id)
							{
								_lastValidStartPort = fromElementViewModel.GrafcetElement.Id;
								_lastValidEndPort = toElementViewModel.GrafcetElement.Id;

								// virtual creation
								var ghostElements = _linkCreationGhost.VirtualizeAddition(fromElementViewModel, toElementViewModel);

								// adds the ghost nodes
								Presenter.Nodes.AddRange(ghostElements.Item1);
								// adds the ghost links
								Presenter.Links.AddRange(ghostElements.Item2);
							}

							pourComplet = true;
						}
					}
				}
			}

			if (!pourComplet)
			{
				//Reset last valid ports
				_lastValidStartPort = null;
				_lastValidEndPort = null;

				//revert from ghosts
				_linkCreationGhost.ResetPreviousAddition();

				//autoscroll while there's no valid link
				Diagram.Panel.DoAutoScroll(Diagram.LastMousePointInModel);
			}
			else
			{
				//stop autoscroll if a valid path has been found
				Diagram.Panel.StopAutoScroll();
			}

			//reset state for actions recording
			ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable = currentValueUndoRecording;
			ServiceLocator.Current.GetInstance<IProgramValidationService>().DisableValidation = false;
		}

		public override bool IsValidLink(Node fromnode, FrameworkElement fromport, Node tonode, FrameworkElement toport)
		{
			if (fromnode == null || tonode == null)
				return false;

			GrafcetNodeViewModel startNodeViewModel = fromnode.Data as GrafcetNodeViewModel;
			GrafcetNodeViewModel endNodeViewModel = tonode.Data as GrafcetNodeViewModel;

			if (startNodeViewModel != null && endNodeViewModel != null)
			{
				switch (startNodeViewModel.GrafcetElementType)
				{
					//A step can be linked to another step.
					case GrafcetElementType.Step:
						//A step can be linked to a step, an initial step, a divergence or a sub-grafcet
						if (endNodeViewModel.GrafcetElementType != GrafcetElementType.InitialStep &&
						    endNodeViewModel.GrafcetElementType != GrafcetElementType.Step &&
						    endNodeViewModel.GrafcetElementType != GrafcetElementType.Divergence &&
						    endNodeViewModel.GrafcetElementType != GrafcetElementType.SubGrafcet)
						{
							return false;
						}

						//An initial step or a divergence cannot be above the step.
						if (endNodeViewModel.GrafcetElementType == GrafcetElementType.InitialStep ||
						    endNodeViewModel.GrafcetElementType == GrafcetElementType.Divergence)
						{
							if (endNodeViewModel.Row < startNodeViewModel.Row)
							{
								return false;
							}
						}
						break;

					case GrafcetElementType.InitialStep:
						if (endNodeViewModel.GrafcetElementType != GrafcetElementType.Step)
							return false;

						if (endNodeViewModel.GrafcetElementType == GrafcetElementType.Step)
							if (endNodeViewModel.Row <= startNodeViewModel.Row)
								return false;
						//An initial step can only be linked to a step below it.
						break;

					case GrafcetElementType.Divergence:
					case GrafcetElementType.SubGrafcet:
						// A divergence or a sub-grafcet cannot start a link.
						return false;

					case GrafcetElementType.Convergence:
						// A convergence can only be linked to a step
						return endNodeViewModel.GrafcetElementType == GrafcetElementType.Step;

					case GrafcetElementType.End:
						// An end step can only be linked to a step below it
						return endNodeViewModel.GrafcetElementType == GrafcetElementType.Step && endNodeViewModel.Row > startNodeViewModel.Row;
				}
			}

			return true;
		}
	}
}
