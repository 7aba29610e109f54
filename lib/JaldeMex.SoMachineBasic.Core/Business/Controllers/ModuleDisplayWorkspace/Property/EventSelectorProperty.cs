using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property
{
    /// <summary>
    /// An event of a page or of the application (a key, a monitored value, a press...) and the action it
    /// runs; the action's kind is chosen with <see cref="ActionSelector"/>.
    /// </summary>
    public class EventSelectorProperty : DisplayValidatorViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EventSelectorProperty"/> class from its model.
        /// </summary>
        /// <param name="model">The event and its action.</param>
        /// <param name="isNew">Whether the event is new (its action is made from its kind) or read from a project.</param>
        public EventSelectorProperty(KP_Action model, bool isNew)
            : base(model.Event.ToString())
        {
            this.Event = model.Event;
            ButtonId button;
            if (System.Enum.TryParse(model.Button, out button))
            {
                this.ButtonId = button;
            }

            this.ActionSelector = new ActionSelectorProperty(this);
            this.ActionSelector.TypeAction = model.Type;
            if (!isNew)
            {
                this.Action = ActionViewModel.Create(model);
            }
        }

        /// <summary>Gets the event.</summary>
        public EventType Event { get; private set; }

        /// <summary>Gets or sets the footer button the event is for, null for none.</summary>
        public ButtonId? ButtonId { get; set; }

        /// <summary>Gets the chooser of the action's kind.</summary>
        public ActionSelectorProperty ActionSelector { get; private set; }

        /// <summary>Gets the action run, null for none.</summary>
        public ActionViewModel Action { get; internal set; }

        /// <summary>
        /// Gets the part of a page the messages of an event's parameters are for.
        /// </summary>
        public static ApplicationOwnerType GetApplicationOwnerTypeFromEventType(EventType eventType)
        {
            switch (eventType)
            {
                case EventType.Global:
                    return ApplicationOwnerType.GlobalRangeOwner;
                case EventType.Local:
                    return ApplicationOwnerType.PageRangeOwner;
                case EventType.Monitor:
                    return ApplicationOwnerType.MonitoringOwner;
                case EventType.Press:
                    return ApplicationOwnerType.PressOwner;
                case EventType.DataPush:
                    return ApplicationOwnerType.PushOwner;
                case EventType.TransferStart:
                    return ApplicationOwnerType.TransferStartOwner;
                default:
                    return ApplicationOwnerType.ScrollPanelRangeOwner;
            }
        }

        /// <summary>
        /// Tells whether the event is the one of a footer button.
        /// </summary>
        public bool IsButtonEvent(ButtonId buttonId)
        {
            return this.ButtonId == buttonId;
        }

        /// <summary>
        /// Writes the event and its action to a model.
        /// </summary>
        public KP_Action ToModel()
        {
            var model = new KP_Action { Event = this.Event, Type = ActionType.None, Button = this.ButtonId.HasValue ? this.ButtonId.Value.ToString() : null };
            if (this.Action != null)
            {
                this.Action.ToModel(model);
            }
            else
            {
                model.Type = this.ActionSelector.TypeAction;
            }

            return model;
        }

        /// <summary>
        /// An action without its parameters is an error: a navigation without destination, a function
        /// without variable.
        /// </summary>
        protected override void Validate()
        {
            var navigation = this.Action as NavigationViewModel;
            if (navigation != null && string.IsNullOrEmpty(navigation.Destination))
            {
                this.AddError(this.Name);
            }

            var function = this.Action as FunctionViewModel;
            if (function != null && ((ParameterSelectorProperty)function[1]).DataObject == null)
            {
                this.AddError(this.Name);
            }
        }

        internal void ActionChanged()
        {
            this.Revalidate();
            this.RaisePropertyChanged("Action");
        }
    }

    /// <summary>
    /// The kind of action of an event; choosing another kind gives the event a new action of that kind.
    /// </summary>
    public class ActionSelectorProperty : DisplayValidatorViewModel
    {
        private readonly EventSelectorProperty _owner;
        private ActionType _typeAction;

        internal ActionSelectorProperty(EventSelectorProperty owner)
            : base("ActionSelector")
        {
            this._owner = owner;
        }

        public ActionType TypeAction
        {
            get { return this._typeAction; }
            set
            {
                if (this._typeAction == value && (this._owner.Action == null) == (value == ActionType.None || value == ActionType.AlarmVisu))
                {
                    return;
                }

                this._typeAction = value;
                this._owner.Action = value == ActionType.Navigation ? new NavigationViewModel()
                    : value == ActionType.InvokeFunction ? (ActionViewModel)new FunctionViewModel() : null;
                this.Revalidate();
                this.RaisePropertyChanged("TypeAction");
                this._owner.ActionChanged();
            }
        }

        protected override void Validate()
        {
        }
    }
}
