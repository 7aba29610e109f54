/*
 * Shows force controls for a ladder element's forcible PLC object and keeps three flags (not
 * forced, forced to 0, forced to 1) in step with that object's Force value in both directions. On
 * load it subscribes to its view model and to the object. Analyze then decides whether forcing is
 * offered and copies the object's state into the flags. A change to any flag runs
 * UpdateForceModel, which writes the chosen state back through SetForce. Mouse-down snapshots of
 * the flags let a click on the already active force button reset it to not forced.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
    /// <summary>
    /// ForceToolbar
    /// </summary>
    public partial class ForceToolbar : LadderToolbarBase
    {
        #region Properties
        /// <summary>
        /// Gates the whole toolbar: its change callback shows the control when true and collapses
        /// it when false, and IsValid requires it before any write-back.
        /// </summary>
        public bool CanBeForced
        {
            get { return (bool) GetValue(CanBeForcedProperty); }
            set { SetValue(CanBeForcedProperty, value); }
        }

        public static readonly DependencyProperty CanBeForcedProperty =
            DependencyProperty.Register("CanBeForced", typeof(bool), typeof(ForceToolbar), new UIPropertyMetadata(false, OnCanBeForcedPropertyChangedCallback));

        private static void OnCanBeForcedPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var forceToolbar = d as ForceToolbar;
            if (forceToolbar != null)
            {
                forceToolbar.Visibility = forceToolbar.CanBeForced ? Visibility.Visible: Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The three state flags share one change callback, so setting any of them, from code or
        /// from a binding, triggers a write-back through UpdateForceModel.
        /// </summary>
        public bool NotForced
        {
            get { return (bool) GetValue(NotForcedProperty); }
            set { SetValue(NotForcedProperty, value); }
        }

        public static readonly DependencyProperty NotForcedProperty =
            DependencyProperty.Register("NotForced", typeof(bool), typeof(ForceToolbar), new UIPropertyMetadata(false, OnForcedStatusChangedCallback));

        public bool ForcedZero
        {
            get { return (bool) GetValue(ForcedZeroProperty); }
            set { SetValue(ForcedZeroProperty, value); }
        }

        public static readonly DependencyProperty ForcedZeroProperty =
            DependencyProperty.Register("ForcedZero", typeof(bool), typeof(ForceToolbar), new UIPropertyMetadata(false, OnForcedStatusChangedCallback));

        public bool ForcedOne
        {
            get { return (bool) GetValue(ForcedOneProperty); }
            set { SetValue(ForcedOneProperty, value); }
        }

        public static readonly DependencyProperty ForcedOneProperty =
            DependencyProperty.Register("ForcedOne", typeof(bool), typeof(ForceToolbar), new UIPropertyMetadata(false, OnForcedStatusChangedCallback));

        private static void OnForcedStatusChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ForceToolbar forceToolbar = d as ForceToolbar;
            if (forceToolbar != null)
            {
                forceToolbar.UpdateForceModel();
            }
        }

        /// <summary>
        /// Null when there is no view model or when its base object does not implement
        /// IForcableObject, so callers test it before use.
        /// </summary>
        public IForcableObject MonitorableObject
        {
            get
            {
                if (BasedLadderElementViewModel != null)
                {
                    return BasedLadderElementViewModel.BaseObject as IForcableObject;
                }

                return null;
            }
        }

        /// <summary>
        /// Flag values captured on each mouse-down; CanComputeChanging compares them with the
        /// current flags to tell whether the click itself changed the state.
        /// </summary>
        private bool _notForcedSnapShot;
        private bool _forceZeroSnapShot;
        private bool _forceOneSnapShot;

        protected override bool IsValid
        {
            get
            {
                return (CanBeForced && base.IsValid);
            }
        }

        /// <summary>
        /// True only when exactly one flag is set. For instance, ForcedZero and NotForced both
        /// true, as happens between two assignments in AnalizeForceState, counts 2 and gives false.
        /// </summary>
        protected override bool IsOneButtonActivated
        {
            get { return new[] { ForcedZero, ForcedOne, NotForced }.Count(b => b) == 1; }
        }

        #endregion

        #region Constructors
        public ForceToolbar()
        {
            InitializeComponent();
            // The preview event fires before the buttons handle the press, so the snapshot holds
            // the state from before the click.
            PreviewMouseDown += OnPreviewMouseDown;
        }
        #endregion

        #region Events
        protected override void OnUnloaded(object sender, RoutedEventArgs e)
        {
            base.OnUnloaded(sender, e);

            if (BasedLadderElementViewModel != null)
            {
                BasedLadderElementViewModel.PropertyChanged -= BasedLadderElementViewModelOnPropertyChanged;

                if (MonitorableObject != null)
                {
                    // Mirrors OnLoaded by dropping the subscriptions made there, hiding the
                    // toolbar first.
                    CanBeForced = false;
                    UnsubscribeBasePlcObjectHandlers();
                }
            }
        }

        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);
            // CanBeForced defaults to false, so assigning false may raise no change callback;
            // Visibility is therefore collapsed explicitly as well.
            CanBeForced = false;
            Visibility = Visibility.Collapsed;

            if (BasedLadderElementViewModel != null)
            {
                BasedLadderElementViewModel.PropertyChanged += BasedLadderElementViewModelOnPropertyChanged;

                if (MonitorableObject != null)
                {
                    // An address listed in the watch list's invalid set marks the value invalid,
                    // which makes Analyze refuse forcing.
                    InvalidValue = WatchListHelper.Instance.InvalidAddress.Contains(BasedLadderElementViewModel.BaseObject.Address);
                    Analyze();
                    SubscribeBasePlcObjectHandlers();
                }
            }
        }

        protected override void UnsubscribeBasePlcObjectHandlers()
        {
            base.UnsubscribeBasePlcObjectHandlers();
            if (BasedLadderElementViewModel.BaseObject != null)
            {
                BasedLadderElementViewModel.BaseObject.PropertyChanged -= BaseObjectOnPropertyChanged;
            }
        }

        protected override void SubscribeBasePlcObjectHandlers()
        {
            base.SubscribeBasePlcObjectHandlers();
            if (BasedLadderElementViewModel.BaseObject != null)
            {
                BasedLadderElementViewModel.BaseObject.PropertyChanged += BaseObjectOnPropertyChanged;
            }
        }

        private void BasedLadderElementViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            DeviceBasedLadderElementViewModel ladderElement = sender as DeviceBasedLadderElementViewModel;
            if (ladderElement != null)
            {
                // BaseObjectChanging arrives before the swap, so the toolbar hides and detaches
                // from the old object. BaseObject arrives after it, so the new object is analyzed
                // and subscribed.
                if (propertyChangedEventArgs.PropertyName.Equals("BaseObjectChanging"))
                {
                    if (MonitorableObject != null)
                    {
                        CanBeForced = false;
                        UnsubscribeBasePlcObjectHandlers();
                    }
                }
                else if (propertyChangedEventArgs.PropertyName.Equals("BaseObject"))
                {
                    if (MonitorableObject != null)
                    {
                        Analyze();
                        SubscribeBasePlcObjectHandlers();
                    }
                }
            }
        }

        private void BaseObjectOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            IForcableObject currentBaseObject = sender as IForcableObject;
            // An empty property name is the INotifyPropertyChanged way of reporting that all
            // properties may have changed, so it also triggers a re-read of the force state.
            if ((currentBaseObject != null) && (propertyChangedEventArgs.PropertyName.Equals("Force") || propertyChangedEventArgs.PropertyName.Equals(string.Empty)))
            {
                AnalizeForceState(currentBaseObject);
            }
        }

        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            _notForcedSnapShot = NotForced;
            _forceZeroSnapShot = ForcedZero;
            _forceOneSnapShot = ForcedOne;
        }
        #endregion

        #region Methods
        protected override void Analyze()
        {
            // Forcing is offered only while connected and in sync, with a forcible object whose
            // CanForce is set and whose value is not invalid; otherwise the flags keep their
            // previous values.
            CanBeForced = (ProjectContext.ApplicationContext.ConnectedAndSync && MonitorableObject != null && MonitorableObject.CanForce && !InvalidValue);

            if (CanBeForced)
            {
                AnalizeForceState(MonitorableObject);
            }
        }

        private void AnalizeForceState(IForcableObject forcableBaseObject)
        {
            // Sets the flag matching Force first and then clears the other two. A Force value
            // outside these three cases leaves all flags unchanged. Each assignment that changes a
            // flag runs UpdateForceModel.
            switch (forcableBaseObject.Force)
            {
                case ForceIoEnum.NotForced:
                    NotForced = true;
                    ForcedZero = false;
                    ForcedOne = false;
                    break;
                case ForceIoEnum.ForceZero:
                    ForcedZero = true;
                    NotForced = false;
                    ForcedOne = false;
                    break;
                case ForceIoEnum.ForceOne:
                    ForcedOne = true;
                    NotForced = false;
                    ForcedZero = false;
                    break;
            }
        }

        private void UpdateForceModel()
        {
            if (IsValid)
            {
                // Object handlers are detached during SetForce so a change notification raised by
                // the write does not run AnalizeForceState while the flags are applied; click
                // handlers are detached so none is added twice.
                UnsubscribeBasePlcObjectHandlers();
                RemoveClickEventHandlers();

                // Checked in order, so the first set flag wins: NotForced, then ForcedZero, then
                // ForcedOne.
                if (NotForced)
                {
                    MonitorableObject.SetForce(ForceIoEnum.NotForced);
                }
                else if (ForcedZero)
                {
                    MonitorableObject.SetForce(ForceIoEnum.ForceZero);
                }
                else if (ForcedOne)
                {
                    MonitorableObject.SetForce(ForceIoEnum.ForceOne);
                }
                SubscribeBasePlcObjectHandlers();
                AddClickEventHandlers();
            }
            else
            {
                // When forcing is unavailable nothing is written and both kinds of handler stay
                // detached.
                RemoveClickEventHandlers();
                UnsubscribeBasePlcObjectHandlers();
            }
        }

        /// <summary>
        /// Only the button for the active force state gets the click handler, so only a click on
        /// that button can reset forcing; with NotForced set, neither button has one.
        /// </summary>
        private void AddClickEventHandlers()
        {
            if (ForcedZero)
            {
                Forced0Button.Click += OnForcedButtonClick;
            }
            else if (ForcedOne)
            {
                Forced1Button.Click += OnForcedButtonClick;
            }
        }

        private void RemoveClickEventHandlers()
        {
            Forced0Button.Click -= OnForcedButtonClick;
            Forced1Button.Click -= OnForcedButtonClick;
        }

        private void OnForcedButtonClick(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton != null)
            {
                ToogleButton(radioButton);
            }
        }

        private void ToogleButton(RadioButton radioButton)
        {
            // Example: ForcedZero is set and the user clicks the 0 button again. The flags still
            // equal the mouse-down snapshot and the button is checked, so ForcedZero is cleared
            // and NotForced set, which writes NotForced to the object. If the click itself had
            // changed a flag, the snapshot differs and nothing is done.
            if (CanComputeChanging && IsValid)
            {
                if (radioButton.IsChecked.GetValueOrDefault())
                {
                    if (ForcedZero)
                    {
                        ForcedZero = false;
                    }
                    else if (ForcedOne)
                    {
                        ForcedOne = false;
                    }

                    NotForced = true;
                }
            }
        }

        private bool CanComputeChanging
        {
            get
            {
                return _notForcedSnapShot == NotForced && _forceZeroSnapShot == ForcedZero && _forceOneSnapShot == ForcedOne;
            }
        }
        #endregion
    }
}
