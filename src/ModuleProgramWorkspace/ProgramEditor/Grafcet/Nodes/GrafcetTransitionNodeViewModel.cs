using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes
{
    /// <summary>
    /// Node view model for grafcet transitions
    /// </summary>
    public class GrafcetTransitionNodeViewModel : GrafcetNodeViewModel, IGrafcetSingleInputPort, IGrafcetSingleOutputPort
    {
        private readonly TransitionPouController _pouController;
        private readonly GrafcetPortViewModel _grafcetInputPortViewModel;
        private readonly GrafcetPortViewModel _grafcetOutputPortViewModel;

        /// <summary>
        /// GrafcetTransition instance
        /// </summary>
        public GrafcetTransition GrafcetElement
        {
            get
            {
                return (GrafcetTransition) _grafcetElement;
            }
        }

        /// <summary>
        /// GrafcetTransition input port GrafcetPortViewModel instance
        /// </summary>
        public GrafcetPortViewModel GrafcetInputPortViewModel
        {
            get
            {
                return _grafcetInputPortViewModel;
            }
        }

        /// <summary>
        /// GrafcetTransition output port GrafcetPortViewModel instance
        /// </summary>
        public GrafcetPortViewModel GrafcetOutputPortViewModel
        {
            get
            {
                return _grafcetOutputPortViewModel;
            }
        }

        /// <summary>
        /// The status of the transition rung
        /// </summary>
        public MessageLevel TransitionRungStatus
        {
            get
            {
                return _pouController == null ? MessageLevel.Information : _pouController.PouStatus;
            }
        }

        public bool IsDefaultTransitionRung
        {
            get
            {
                return ComputeIsDefaultTransitionRung();
            }
        }

        /// <summary>
        /// Grafcet transition node ViewModel constructor
        /// </summary>
        /// <param name="grafcetActions">Interface giving the link betwwen a GrafcetElementViewModel and a GrafcetView</param>
        /// <param name="grafcetTransition">Transition data</param>
        /// <param name="presenter">Grafcet presenter</param>
        public GrafcetTransitionNodeViewModel(IGrafcetActions grafcetActions, GrafcetTransition grafcetTransition, GrafcetPresenter presenter)
            : base(grafcetTransition, grafcetActions, presenter, 10, 40)
        {
            GrafcetElement.PropertyChanged += OnGrafcetTransitionPropertyChanged;
            if (presenter.GrafcetController.AttachedGrafcetView == null ||
                (presenter.GrafcetController.AttachedGrafcetView != null && !presenter.GrafcetController.AttachedGrafcetView.DoExport))
            {
                // get the referenced root rung controller
                _pouController = (TransitionPouController) ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().GetPouController(GrafcetElement.TransitionPou.Id);
                _pouController.PropertyChanged += PouControllerOnPropertyChanged;
            }
            
            _grafcetInputPortViewModel = new GrafcetPortViewModel(this, grafcetTransition.Column, null);
            _grafcetOutputPortViewModel = new GrafcetPortViewModel(this, grafcetTransition.Column, null);
            Row = grafcetTransition.Row;
            Column = grafcetTransition.Column;

            GrafcetElement.TransitionPou.RungEntities.CollectionChanged += OnRungEntitiesCollectionChanged;

            foreach (var rungEntity in GrafcetElement.TransitionPou.RungEntities)
            {
                rungEntity.InstructionLines.CollectionChanged += OnInstructionLinesCollectionChanged;
                rungEntity.LadderEntities.CollectionChanged += LadderElementsOnCollectionChanged;
                foreach (var instructionLine in rungEntity.InstructionLines)
                {
                    instructionLine.PropertyChanged += OnInstructionPropertyChanged;
                }
                foreach (var ladder in rungEntity.LadderEntities)
                {
                    ladder.PropertyChanged += LadderEntityOnPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Dispatch the update requested on GrafcetTransition to the relevent method
        /// </summary>
        /// <param name="sender">The event sender (has to be a GrafcetTransition)</param>
        /// <param name="e">Event args containing property name that has to be updated</param>
        private void OnGrafcetTransitionPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var grafcetTransition = sender as GrafcetTransition;
            if (grafcetTransition != null)
            {
                // Manage transition linked to a import step
                if (e.PropertyName.Equals("To"))
                {
                    _grafcetActions.RemoveLink(_grafcetOutputPortViewModel);
                    if (grafcetTransition.To != null)
                    {
                        CreateLink();
                    }
                    return;
                }
                // Update the column and the row
                if (e.PropertyName.Equals("Row") || e.PropertyName.Equals("Column"))
                {
                    Row = grafcetTransition.Row;
                    Column = grafcetTransition.Column;
                    UpdateLinks();
                    OnUpdateLayoutRequested();
                    return;
                }
                if (e.PropertyName.Equals("From"))
                {
                    UpdateLinks();
                }
            }
        }

        /// <summary>
        /// Dispach the pouController update
        /// </summary>
        /// <remarks>Called only for tansitions</remarks>
        /// <param name="sender">Should be a PouController</param>
        /// <param name="e">Args conatining property name updated, and othe informations</param>
        private void PouControllerOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("PouStatus"))
            {
                RaisePropertyChanged("TransitionRungStatus");
            }
        }

        
        /// <summary>
        /// Updates rungs
        /// </summary>
        /// <param name="sender">Rung collection</param>
        /// <param name="e">Notify collection changed argurments containing the list of items added or removed</param>
        private void OnRungEntitiesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Manage reset action when rungs are cleared from the collection
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // unsubscribe
                foreach (var rungEntity in GrafcetElement.TransitionPou.RungEntities)
                {
                    foreach (var instructionLine in rungEntity.InstructionLines)
                    {
                        instructionLine.PropertyChanged -= OnInstructionPropertyChanged;
                    }

                    foreach (var ladder in rungEntity.LadderEntities)
                    {
                        ladder.PropertyChanged -= LadderEntityOnPropertyChanged;
                    }

                    rungEntity.InstructionLines.CollectionChanged -= OnInstructionLinesCollectionChanged;
                    rungEntity.LadderEntities.CollectionChanged -= LadderElementsOnCollectionChanged;
                }
            }

            // Manage items removed from the collection
            if (e.OldItems != null)
            {
                foreach (var item in e.OldItems)
                {
                    var rungEntity = item as RungEntity;
                    if (rungEntity != null)
                    {
                        foreach (var instructionLine in rungEntity.InstructionLines)
                        {
                            instructionLine.PropertyChanged -= OnInstructionPropertyChanged;    
                        }
                        foreach (var ladder in rungEntity.LadderEntities)
                        {
                            ladder.PropertyChanged -= LadderEntityOnPropertyChanged;
                        }
                        rungEntity.InstructionLines.CollectionChanged -= OnInstructionLinesCollectionChanged;
                        rungEntity.LadderEntities.CollectionChanged -= LadderElementsOnCollectionChanged;
                    }


                }
            }

            // Manage items added to the collection
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    var rungEntity = item as RungEntity;
                    if (rungEntity != null)
                    {
                        rungEntity.InstructionLines.CollectionChanged += OnInstructionLinesCollectionChanged;
                        rungEntity.LadderEntities.CollectionChanged += LadderElementsOnCollectionChanged;
                        foreach (var instructionLine in rungEntity.InstructionLines)
                        {
                            instructionLine.PropertyChanged += OnInstructionPropertyChanged;
                        }
                        foreach (var ladder in rungEntity.LadderEntities)
                        {
                            ladder.PropertyChanged += LadderEntityOnPropertyChanged;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates subscriptions when the instruction line collection changes
        /// </summary>
        /// <param name="sender">Should be an instruction line collection</param>
        /// <param name="e">Notify Collection Changed Event Arg</param>
        private void OnInstructionLinesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var instLines = sender as ICollection<InstructionLineEntity>;
            if (instLines != null)
            {
                // Manage reset action on the collection
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    foreach (var instructionLine in instLines)
                    {
                        instructionLine.PropertyChanged -= OnInstructionPropertyChanged;
                    }
                }
                // Manage removal from collection
                if (e.OldItems != null)
                {
                    foreach (var item in e.OldItems)
                    {
                        var instLine = item as InstructionLineEntity;
                        if (instLine != null)
                        {
                            instLine.PropertyChanged -= OnInstructionPropertyChanged;
                        }
                    }
                }
                // Manage additions to collection
                if (e.NewItems != null)
                {
                    foreach (var item in e.NewItems)
                    {
                        var instLine = item as InstructionLineEntity;
                        if (instLine != null)
                        {
                            instLine.PropertyChanged += OnInstructionPropertyChanged;
                        }
                    }
                }
            }
            RaisePropertyChanged("IsDefaultTransitionRung");
        }

        /// <summary>
        /// Notify a possible change of the default transition rung state
        /// </summary>
        /// <param name="sender">Should be an instruction line entity</param>
        /// <param name="e">Will look for the InstructionLine property</param>
        private void OnInstructionPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("InstructionLine"))
            {
                RaisePropertyChanged("IsDefaultTransitionRung");
            }
        }

        private void LadderEntityOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaisePropertyChanged("IsDefaultTransitionRung");
        }


        private void LadderElementsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var ladders = sender as ICollection<LadderEntity>;
            if (ladders != null)
            {
                // Manage reset action on the collection
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    foreach (var ladder in ladders)
                    {
                        ladder.PropertyChanged -= LadderEntityOnPropertyChanged;
                    }
                }
                // Manage removal from collection
                if (e.OldItems != null)
                {
                    foreach (var item in e.OldItems)
                    {
                        var ladder = item as LadderEntity;
                        if (ladder != null)
                        {
                            ladder.PropertyChanged -= LadderEntityOnPropertyChanged;
                        }
                    }
                }
                // Manage additions to collection
                if (e.NewItems != null)
                {
                    foreach (var item in e.NewItems)
                    {
                        var ladder = item as LadderEntity;
                        if (ladder != null)
                        {
                            ladder.PropertyChanged += LadderEntityOnPropertyChanged;
                        }
                    }
                }
            }
            RaisePropertyChanged("IsDefaultTransitionRung");
        }

        /// <summary>
        /// Update the GrafcetTransition node input and output ports links from the input and output link ports view models
        /// </summary>
        private void UpdateLinks()
        {
            // if the transition has an output link
            if (GrafcetElement.To != null)
            {
                _grafcetActions.GetViewModel(GrafcetElement.To).GetInputPortViewModel(this, GrafcetElement.Column, true);
            }

            // if the transition has an input link
            if (GrafcetElement.From != null)
            {
                _grafcetActions.GetViewModel(GrafcetElement.From).GetOutputPortViewModel(this, GrafcetElement.Column, true);
            }
        }

        /// <summary>
        /// Create the link between ports.
        /// </summary>
        private void CreateLink()
        {
            // create the link with the grafcet transition node
            var inputNode = _grafcetActions.GetViewModel(GrafcetElement.To).GetInputPortViewModel(this, GrafcetElement.Column, false);
            _grafcetOutputPortViewModel.Column = inputNode.Column;
            _grafcetOutputPortViewModel.ParentElement = inputNode.NodeElement;
            _grafcetActions.AddLink(_grafcetOutputPortViewModel, inputNode);
        }

        /// <summary>
        /// Method to tell of the current rung in a transition is default, or has been modified
        /// </summary>
        /// <remarks>
        /// Considered default if we don't know what the rung contains
        /// </remarks>
        /// <returns>true if the rung in the transition is still the default one</returns>
        private bool ComputeIsDefaultTransitionRung()
        {
            // if we can't find the controller return this is the default, does not matter
            // since this presenter is not on export side, this should never happen
            if (_pouController == null)
            {
                return true;
            }
            // if the pou isn't default no need of further computing, return it's modified
            if (_pouController.Rungs.Count != 1 || TransitionRungStatus != MessageLevel.Information)
            {
                return false;
            }
            var rung = _pouController.Rungs.First();
            var ladders = rung.IsLadderSelected ? rung.Entity.LadderEntities.Where(l => l.ElementType != ProgramElementTypes.OutputCoil).ToList() : null;
            if (rung.IsLadderSelected && ladders.Count() == 2)
            {
                if(ladders.Any(l => l.ElementType == ProgramElementTypes.InputContactRange) &&
                    ladders.Any(l => l.ElementType == ProgramElementTypes.SetCoil))
                {
                    return true;
                }
            }
            if (rung.IsLadderSelected)
            {
                return false;
            }
            var instructionLines = !rung.IsLadderSelected ? rung.Entity.InstructionLines.Where(i => !String.IsNullOrEmpty(i.InstructionLine)).ToList() : null;
            // If there isn't exactly 2 instruction lines return false
            if (instructionLines.Count() != 2)
            {
                return false;
            }
            // join instruction line to remove line breaks
            var joinLine = instructionLines[0].InstructionLine.Split(new []{' '}, StringSplitOptions.RemoveEmptyEntries).Aggregate(String.Empty, (current, s) => current + s);
            var defaultLoad = "LD 0".Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Aggregate(String.Empty, (current, s) => current + s);
            var end = instructionLines[1].InstructionLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Aggregate(String.Empty, (current, s) => current + s);
            return joinLine.Equals(defaultLoad) && end.Equals("ENDT");
        }

        #region Override methods

        /// <summary>
        /// Compute the node position in the Grafcet
        /// </summary>
        public override void OnUpdateLayoutRequested()
        {
            Location = new Point(50 + (GrafcetElement.Column + 1) * 220,
                                 160 + ((GrafcetElement.Row + 1) * 220));
        }

        /// <summary>
        /// Create and update links betwwen the GrafcetTransitionNode and its input and output ports
        /// </summary>
        public override void OnCreateLinksRequested()
        {
            if (GrafcetElement.To != null)
            {
                CreateLink();
            }
        }

        /// <summary>
        /// Returns the input link port of an GrafcetTransitionNode found with the source viewmodel and the source column
        /// </summary>
        /// <remarks>
        /// As a GrafcetTransition has only one input port, we give it the source ports column as parameter
        /// </remarks>
        /// <param name="sourceViewModel">The new input port source view model</param>
        /// <param name="column">The new input port source column</param>
        /// <param name="force">Force input port recalculation</param>
        public override GrafcetPortViewModel GetInputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force)
        {
            GrafcetInputPortViewModel.ParentElement = sourceViewModel;
            return GrafcetInputPortViewModel;
        }

        /// <summary>
        /// Returns the output link port of an GrafcetTransitionNode found with the source viewmodel and the source column
        /// </summary>
        /// <remarks>
        /// As a GrafcetTransition has only one output port, we give it the source ports column as parameter
        /// </remarks>
        /// <param name="sourceViewModel">The new output port source view model</param>
        /// <param name="column">The new output port source column</param>
        /// <param name="force">Force output port recalculation</param>
        public override GrafcetPortViewModel GetOutputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force)
        {
            GrafcetOutputPortViewModel.ParentElement = sourceViewModel;
            return GrafcetOutputPortViewModel;
        }

        #region Transition column management

        /// <summary>
        /// Reset the transition column to its column alignement step
        /// </summary>
        protected override void ResetTransitionColumn()
        {
            if(GrafcetElement.To is GrafcetNodeStep && GrafcetElement.From is GrafcetNodeStep)
            {
                if(((GrafcetNodeStep)GrafcetElement.To).Row <= GrafcetElement.Row)
                {
                    _grafcetActions.UpdateTransitionLocation(GrafcetElement, Row, -1);
                }
                else
                {
                    _grafcetActions.UpdateTransitionLocation(GrafcetElement, Row, -1);
                }
            }
        }

        /// <summary>
        /// Update the transition element column to a column aligned to the one of the element p by priority
        /// </summary>
        /// <param name="priority">The priority with which has to be aligned or not the element</param>
        protected override void UpdateTransitionColumn(PortPriorityEnum priority)
        {
            // Manage priority alignement
            if ((priority & PortPriorityEnum.StepAlignment) == PortPriorityEnum.StepAlignment)
            {
                // If alignement with no loop link has the priority
                if ((priority & PortPriorityEnum.NoLoopPort) == PortPriorityEnum.NoLoopPort)
                {
                    // if the transition ports are linked to steps, if the step is not in a loop and the transition element row < the step row
                    // align the transition to the steps column
                    if (GrafcetElement.To is GrafcetNodeStep && GrafcetElement.From is GrafcetNodeStep &&
                        ((GrafcetNodeStep)GrafcetElement.To).Row > GrafcetElement.Row)
                    {
                        _grafcetActions.UpdateTransitionLocation(GrafcetElement, Row, ((GrafcetNodeStep)GrafcetElement.To).Column);
                    }
                }
                // elseif alignement with loop link has the priority
                else if((priority & PortPriorityEnum.LoopPort) == PortPriorityEnum.LoopPort)
                {
                    // if the transition ports are linked to steps, if the step is in a loop and the transition element row < = step Row
                    // align the transition to the steps column
                    if (GrafcetElement.To is GrafcetNodeStep && GrafcetElement.From is GrafcetNodeStep &&
                        ((GrafcetNodeStep)GrafcetElement.To).Row <= GrafcetElement.Row)
                    {
                        _grafcetActions.UpdateTransitionLocation(GrafcetElement, Row, ((GrafcetNodeStep)GrafcetElement.From).Column);
                    }
                }
            }
        }

        /// <summary>
        /// Nothing to do here
        /// </summary>
        protected override void ResetPortColumn()
        {
        }

        /// <summary>
        /// Nothing to do here
        /// </summary>
        protected override void UpdatePortColumn(PortPriorityEnum priority)
        {
        }

        #endregion

        /// <summary>
        /// Unsubscribe specific events
        /// </summary>
        public override void UnsubscribeEvent()
        {
            if (GrafcetElement != null)
            {
                if (_pouController != null)
                {
                    _pouController.PropertyChanged -= PouControllerOnPropertyChanged;
                }
                

                GrafcetElement.PropertyChanged -= OnGrafcetTransitionPropertyChanged;

                GrafcetElement.TransitionPou.RungEntities.CollectionChanged -= OnRungEntitiesCollectionChanged;

                foreach (var rungEntity in GrafcetElement.TransitionPou.RungEntities)
                {
                    rungEntity.InstructionLines.CollectionChanged -= OnInstructionLinesCollectionChanged;
                    rungEntity.LadderEntities.CollectionChanged -= LadderElementsOnCollectionChanged;
                    foreach (var instructionLine in rungEntity.InstructionLines)
                    {
                        instructionLine.PropertyChanged -= OnInstructionPropertyChanged;
                    }
                    foreach (var ladder in rungEntity.LadderEntities)
                    {
                        ladder.PropertyChanged -= LadderEntityOnPropertyChanged;
                    }
                }
            }
        }

        #endregion
    }
}
