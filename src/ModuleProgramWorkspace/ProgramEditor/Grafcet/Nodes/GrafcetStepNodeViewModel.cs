/*
 * Presents one step of a Grafcet diagram as an editable node. It mirrors the step model's grid
 * position, initial flag and links, and holds the step number as text that the user edits and that
 * is checked through IDataErrorInfo. The constructor subscribes to the step model, its IL/Ladder
 * POU, the PLC step object found by number and, unless the attached view is exporting, the POU
 * controller and its rungs, so the status and emptiness flags refresh on their own. Model changes
 * reach the view properties and links through the event handlers, while StepNumber edits go back
 * to the controller and trigger validation. UnsubscribeEvent undoes these subscriptions and should
 * be called when the node is discarded, so the models stop holding references to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Business.Resources;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes
{
    public class GrafcetStepNodeViewModel : GrafcetNodeViewModel, IGrafcetSingleInputPort, IGrafcetSingleOutputPort, IDataErrorInfo
    {
        # region fields

        /// <summary>
        /// Port that an incoming link attaches to; its parent and column are reassigned on each
        /// GetInputPortViewModel call.
        /// </summary>
        private readonly GrafcetPortViewModel _grafcetInputPortViewModel;
        /// <summary>
        /// Port that the outgoing link starts from; CreateLink removes and re-adds the link on this
        /// port.
        /// </summary>
        private readonly GrafcetPortViewModel _grafcetOutputPortViewModel;
        /// <summary>
        /// Step number as the user typed it, so it may not parse as an integer; the indexer reports
        /// that case as an error.
        /// </summary>
        private string _stepNumber;
        private bool _isInitialStep;
        /// <summary>
        /// PLC step object that matches the current step number; null when GrafcetHelper finds
        /// none.
        /// </summary>
        private BasePlcObject _baseObject;
        private readonly IValidationService _validationService;
        /// <summary>
        /// Stays null when the node is built while the attached view is exporting, and every use of
        /// it checks for that.
        /// </summary>
        private readonly StepPouController _pouController;
        #endregion

        #region properties

        /// <summary>
        /// Casts the base element to a step; the constructor always passes a GrafcetNodeStep, so
        /// the cast holds.
        /// </summary>
        public GrafcetNodeStep GrafcetElement
        {
            get { return (GrafcetNodeStep)_grafcetElement; }
        }

        public GrafcetPortViewModel GrafcetInputPortViewModel
        {
            get
            {
                return _grafcetInputPortViewModel;
            }
        }

        public GrafcetPortViewModel GrafcetOutputPortViewModel
        {
            get
            {
                return _grafcetOutputPortViewModel;
            }
        }

        public string StepNumber
        {
            get
            {
                return _stepNumber;
            }

            set
            {
                // The inequality guard also stops re-entry: when the model echoes a StepNumber
                // change back through GrafcetPouOnPropertyChanged with the same text, nothing runs
                // twice.
                if (_stepNumber != value)
                {
                    // The change is raised before the model is updated, so bindings see the new
                    // text even if it is not a number.
                    var oldValue = _stepNumber;
                    _stepNumber = value;
                    RaisePropertyChanged("StepNumber", oldValue, value);

                    int newStepNumber;
                    // Only numeric text is pushed to the controller; text such as "abc" stays
                    // local and the validation below still runs, so the indexer can flag it.
                    if (int.TryParse(value, out newStepNumber))
                    {
                        Presenter.GrafcetController.ChangeStepNumber(GrafcetElement, newStepNumber);
                    }

                    Presenter.GrafcetController.ValidateGrafcetController();
                    Presenter.ValidateStepNumberConsistency();
                }
            }
        }

        public bool IsInitialStep
        {
            get
            {
                return _isInitialStep;
            }

            set
            {
                // Only updates and notifies; the value is not written back to the model, which is
                // the source of this flag through GrafcetStepOnPropertyChanged.
                if (value != _isInitialStep)
                {
                    var oldValue = _isInitialStep;
                    _isInitialStep = value;
                    RaisePropertyChanged("IsInitialStep", oldValue, value);
                }
            }
        }

        public BasePlcObject BaseObject
        {
            get
            {
                return _baseObject;
            }

            set
            {
                // Compares by reference so that a different object that happens to compare as
                // equal is still re-subscribed.
                if (!ReferenceEquals(_baseObject, value))
                {
                    // Unregister the callback from the previous plc object.
                    if (_baseObject != null)
                    {
                        _baseObject.PropertyChanged -= OnGrafcetStepPropertyChanged;
                    }

                    var oldValue = _baseObject;
                    _baseObject = value;

                    // Register the callback to be notified of a plc object change. This way the check mark
                    // in the displayed node in the grafcet editor will be updated.
                    if (_baseObject != null)
                    {
                        _baseObject.PropertyChanged += OnGrafcetStepPropertyChanged;
                    }

                    RaisePropertyChanged("BaseObject", oldValue, value);
                }
            }
        }

        public MessageLevel StepPouStatus
        {
            get
            {
                // Without a controller, as during export, or with no rungs, the status is Verbose;
                // only a POU with rungs reports the controller's status.
                if (_pouController != null)
                {
                    if (_pouController.Rungs.Any())
                    {
                        return _pouController.PouStatus;      
                    }
                    
                    return MessageLevel.Verbose;
                }

                return MessageLevel.Verbose;
            }
        }

        public bool IsPouEmpty
        {
            // False when there is no controller, so an exporting view never shows the node as
            // empty.
            get { return _pouController != null && !_pouController.Rungs.Any(); }
        }
        #endregion

        public GrafcetStepNodeViewModel(
            IGrafcetActions grafcetActions, 
            GrafcetNodeStep grafcetStep,
            GrafcetPresenter presenter)
            : base(grafcetStep, grafcetActions, presenter, 
            80, 
            200)
        {
            // Resolved before anything else, because the StepNumber assignment below can lead to
            // the indexer, which uses this service.
            _validationService = ServiceLocator.Current.GetInstance<IValidationService>();

            // Subscriptions are made before StepNumber is set below, so the change notices raised
            // during construction already flow through the handlers.
            GrafcetElement.PropertyChanged += GrafcetStepOnPropertyChanged;
            GrafcetElement.StepIlLadderPou.PropertyChanged += GrafcetPouOnPropertyChanged;

            // Do not listen to the change of the IlLadder when exporting the grafcet editor.
            if (presenter.GrafcetController.AttachedGrafcetView == null ||
                    (presenter.GrafcetController.AttachedGrafcetView != null && !presenter.GrafcetController.AttachedGrafcetView.DoExport))
            {
                // Looks up the controller of this step's POU by id; the cast assumes the workspace
                // returns a StepPouController for step POUs.
                _pouController =
                    (StepPouController)
                        ServiceLocator.Current.GetInstance<IProgramWorkspaceController>()
                            .GetPouController(GrafcetElement.StepIlLadderPou.Id);
                _pouController.PropertyChanged += PouControllerOnPropertyChanged;
                _pouController.Rungs.CollectionChanged += RungsOnCollectionChanged;
            }

            _grafcetInputPortViewModel = new GrafcetPortViewModel(this);
            _grafcetOutputPortViewModel = new GrafcetPortViewModel(this);

            // Sets the field directly rather than the BaseObject property, so no change notice is
            // raised and the handler is attached by hand below.
            _baseObject = GrafcetHelper.GetStep(grafcetStep.StepIlLadderPou.StepNumber);
            if (_baseObject != null)
            {
                _baseObject.PropertyChanged += OnGrafcetStepPropertyChanged;
            }

            // Goes through the property setter, so construction already sends the number to the
            // controller and runs both validations.
            StepNumber = GrafcetElement.StepIlLadderPou.StepNumber.ToString(CultureInfo.InvariantCulture);
            Row = grafcetStep.Row;
            Column = grafcetStep.Column;
            // Sets the field directly, so no IsInitialStep change notice is raised during
            // construction.
            _isInitialStep = grafcetStep.IsInitialStep;

            // Hooks every existing rung and its instruction lines; rungs added later are hooked in
            // OnRungEntitiesCollectionChanged.
            GrafcetElement.StepIlLadderPou.RungEntities.CollectionChanged += OnRungEntitiesCollectionChanged;
            foreach (var item in GrafcetElement.StepIlLadderPou.RungEntities)
            {
                item.InstructionLines.CollectionChanged += OnInstructionLinesCollectionChanged;
                foreach (var instructionLine in item.InstructionLines)
                {
                    instructionLine.PropertyChanged += OnInstructionPropertyChanged;
                }
            }

            // Null old and new values are passed so that views bound to these computed properties
            // read them once the controller hooks are in place.
            RaisePropertyChanged("StepPouStatus", null, null);
            RaisePropertyChanged("IsPouEmpty", null, null);
        }

        #region event management

        /// <summary>
        /// Routes model changes by property name; only changes raised by a GrafcetNodeStep are
        /// handled.
        /// </summary>
        private void GrafcetStepOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var model = sender as GrafcetNodeStep;
            if (model != null)
            {
                // A move copies the new position, lets the neighbouring nodes reattach their ports
                // to the new column, then recomputes Location.
                if (e.PropertyName.Equals("Row") || e.PropertyName.Equals("Column"))
                {
                    Row = model.Row;
                    Column = model.Column;
                    UpdateLinks();
                    OnUpdateLayoutRequested();
                }
                else if (e.PropertyName.Equals("IsInitialStep"))
                {
                    IsInitialStep = model.IsInitialStep;
                }
                else if (e.PropertyName.Equals("To"))
                {
                    // The old outgoing link is always removed first; a new one is created only
                    // when the new target is not null, so clearing To leaves the step with no
                    // outgoing link.
                    _grafcetActions.RemoveLink(_grafcetOutputPortViewModel);
                    if (model.To != null)
                    {
                        CreateLink();
                    }
                }
                else if (e.PropertyName.Equals("From"))
                {
                    UpdateLinks();
                }
            }
        }

        /// <summary>
        /// Turns the controller's PouStatus change into a StepPouStatus notice, since that property
        /// reads it.
        /// </summary>
        private void PouControllerOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("PouStatus"))
            {
                RaisePropertyChanged("StepPouStatus", null, null);
            }
        }

        /// <summary>
        /// Any add, remove or reset of rungs can flip IsPouEmpty, so it is re-announced whatever
        /// the action.
        /// </summary>
        private void RungsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged("IsPouEmpty", null, null);
        }

        private void GrafcetPouOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var model = sender as GrafcetStepPou;
            if (model != null)
            {
                // Keeps the text and the matching PLC step object in step with a number changed in
                // the model; the BaseObject setter moves the Defined subscription to the new
                // object.
                if (e.PropertyName.Equals("StepNumber"))
                {
                    StepNumber = model.StepNumber.ToString(CultureInfo.InvariantCulture);
                    BaseObject = GrafcetHelper.GetStep(model.StepNumber);
                }
            }
        }

        private void OnGrafcetStepPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var model = sender as GrafcetStep;
            if (model != null)
            {
                // Only a change of the Defined flag triggers revalidation of the Grafcet
                // controller.
                if (e.PropertyName.Equals("Defined"))
                {
                    Presenter.GrafcetController.ValidateGrafcetController();
                }
            }
        }

        private void OnRungEntitiesCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // A Reset carries no OldItems, so handlers are removed from the rungs the collection
            // holds when the event fires.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                foreach (var entity in GrafcetElement.StepIlLadderPou.RungEntities)
                {
                    foreach (var instructionLine in entity.InstructionLines)
                    {
                        instructionLine.PropertyChanged -= OnInstructionPropertyChanged;
                    }

                    entity.InstructionLines.CollectionChanged -= OnInstructionLinesCollectionChanged;
                }
            }

            // Removed rungs lose both their line-collection handler and each line's handler, so
            // removed rungs stop calling into this node.
            if (e.OldItems != null)
            {
                foreach (var item in e.OldItems)
                {
                    var entity = item as RungEntity;
                    if (entity != null)
                    {
                        foreach (var instructionLine in entity.InstructionLines)
                        {
                            instructionLine.PropertyChanged -= OnInstructionPropertyChanged;
                        }

                        entity.InstructionLines.CollectionChanged -= OnInstructionLinesCollectionChanged;
                    }
                }
            }

            // Added rungs are hooked the same way as in the constructor: first the collection,
            // then each line it already holds.
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    var entity = item as RungEntity;
                    if (entity != null)
                    {
                        entity.InstructionLines.CollectionChanged += OnInstructionLinesCollectionChanged;

                        foreach (var instructionLine in entity.InstructionLines)
                        {
                            instructionLine.PropertyChanged += OnInstructionPropertyChanged;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does the same bookkeeping one level down; nothing happens when the sender is not a
        /// collection of InstructionLineEntity.
        /// </summary>
        private void OnInstructionLinesCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            var entities = sender as ICollection<InstructionLineEntity>;
            if (entities != null)
            {
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
                {
                    foreach (var instructionLine in entities)
                    {
                        instructionLine.PropertyChanged -= OnInstructionPropertyChanged;
                    }
                }

                if (e.OldItems != null)
                {
                    foreach (var item in e.OldItems)
                    {
                        var ile = item as InstructionLineEntity;
                        if (ile != null)
                        {
                            ile.PropertyChanged -= OnInstructionPropertyChanged;
                        }
                    }
                }

                if (e.NewItems != null)
                {
                    foreach (var item in e.NewItems)
                    {
                        var ile = item as InstructionLineEntity;
                        if (ile != null)
                        {
                            ile.PropertyChanged += OnInstructionPropertyChanged;
                        }
                    }
                }
            }
        }

        private void OnInstructionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("InstructionLine"))
            {
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Asks the nodes at both ends of this step to hand back their ports attached to this node
        /// at its current column; the returned ports are not used here.
        /// </summary>
        private void UpdateLinks()
        {
            if (GrafcetElement.To != null)
            {
                _grafcetActions.GetViewModel(GrafcetElement.To).GetInputPortViewModel(this, GrafcetElement.Column, true);
            }

            if (GrafcetElement.From != null)
            {
                _grafcetActions.GetViewModel(GrafcetElement.From).GetOutputPortViewModel(
                    this, GrafcetElement.Column, true);
            }
        }
        
        /// <summary>
        /// Requires GrafcetElement.To to be set; both callers check this first.
        /// </summary>
        private void CreateLink()
        {
            var sourceInputPortViewModel = _grafcetActions.GetViewModel(GrafcetElement.To).GetInputPortViewModel(this, GrafcetElement.Column, true);
            // The output port takes the target input port's column, so both ends of the link share
            // one column.
            _grafcetOutputPortViewModel.Column = sourceInputPortViewModel.Column;
            _grafcetActions.AddLink(_grafcetOutputPortViewModel, sourceInputPortViewModel);
        }

        /// <summary>
        /// Raises StepNumber with the same old and new value, so bound views query the
        /// IDataErrorInfo indexer again, for example after another step's number has changed.
        /// </summary>
        public void ValidateStepNumber()
        {
            RaisePropertyChanged("StepNumber", _stepNumber, _stepNumber);
        }
        #endregion

        #region methods

        public override void UnsubscribeEvent()
        {
            // Mirrors every subscription made in the constructor and handlers, including the lines
            // of rungs added since.
            if (GrafcetElement != null)
            {
                if (_baseObject != null)
                {
                    _baseObject.PropertyChanged -= OnGrafcetStepPropertyChanged;
                }

                if (_pouController != null)
                {
                    _pouController.PropertyChanged -= PouControllerOnPropertyChanged;
                    _pouController.Rungs.CollectionChanged -= RungsOnCollectionChanged;
                }

                GrafcetElement.PropertyChanged -= GrafcetStepOnPropertyChanged;
                GrafcetElement.StepIlLadderPou.PropertyChanged -= GrafcetPouOnPropertyChanged;
                GrafcetElement.StepIlLadderPou.RungEntities.CollectionChanged -= OnRungEntitiesCollectionChanged;

                foreach (var item in GrafcetElement.StepIlLadderPou.RungEntities)
                {
                    item.InstructionLines.CollectionChanged -= OnInstructionLinesCollectionChanged;
                    foreach (var instructionLine in item.InstructionLines)
                    {
                        instructionLine.PropertyChanged -= OnInstructionPropertyChanged;
                    }
                }
            }
        }

        public override void OnUpdateLayoutRequested()
        {
            // Rows and columns are 220 apart with a 50 offset, counted from index plus one: column
            // 0 and row 1 give the point (270, 490).
            Location = new Point(50 + (GrafcetElement.Column + 1) * 220, 50 + (GrafcetElement.Row + 1) * 220);
        }

        public override void OnCreateLinksRequested()
        {
            // Without a target step there is nothing to link to.
            if (GrafcetElement.To != null)
            {
                CreateLink();
            }
        }
        #endregion

        /// <summary>
        /// The column and force arguments are not used; the port's column always follows this
        /// step's own column, and the requesting node becomes the port's parent.
        /// </summary>
        public override GrafcetPortViewModel GetInputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force)
        {
            GrafcetInputPortViewModel.ParentElement = sourceViewModel;
            GrafcetInputPortViewModel.Column = GrafcetElement.Column;

            return GrafcetInputPortViewModel;
        }

        public override GrafcetPortViewModel GetOutputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force)
        {
            GrafcetOutputPortViewModel.ParentElement = sourceViewModel;
            GrafcetOutputPortViewModel.Column = GrafcetElement.Column;

            return GrafcetOutputPortViewModel;
        }

        protected override void ResetTransitionColumn()
        {
            
        }

        protected override void UpdateTransitionColumn(PortPriorityEnum priority)
        {
            
        }

        protected override void ResetPortColumn()
        {
            
        }

        protected override void UpdatePortColumn(PortPriorityEnum priority)
        {
            
        }

        #region IDataErrorInfo implementation
        public string this[string columnName]
        {
            get
            {
                if (columnName.Equals("StepNumber"))
                {
                    int res;
                    // Text that does not parse gives the invalid-step message filled with the raw
                    // text.
                    if (int.TryParse(_stepNumber, out res))
                    {
                        // The value -1 is accepted without checking the other steps or the valid
                        // range.
                        if (res == -1)
                        {
                            return string.Empty;
                        }

                        // Check if the value entered is already taken by another step of the grafcet.
                        if (_validationService.IsExistingGrafcetStep(res, GrafcetElement.StepIlLadderPou))
                        {
                            // A duplicate is reported before the range check, so a number that is
                            // both taken and out of range shows only the duplicate message.
                            return string.Format(LocalizationResources.GrafcetStepAlreadyDefined, res);
                        }

                        // Check if the grafcet step number is valid.
                        if (!_validationService.IsValidGrafcetStep(res))
                        {
                            return string.Format(LocalizationResources.GrafcetStepInvalid, res);
                        }

                        return string.Empty;
                    }

                    return string.Format(LocalizationResources.GrafcetStepInvalid, _stepNumber);
                }

                // Only StepNumber is validated; every other property name gets no error.
                return string.Empty;
            }
        }

        public string Error
        {
            // The object-level error is the StepNumber error, which is empty when the number is
            // valid.
            get { return this["StepNumber"]; }
        }
        #endregion
    }
}
