using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{

    /// <summary>
    /// Base class for ladder toolbar control
    /// </summary>
    public abstract class LadderToolbarBase : UserControl
    {
        #region Fields

        /// <summary>
        /// Device context 
        /// </summary>
        protected readonly ISoMachineBasicContext ProjectContext;

        /// <summary>
        /// Based ladder element 
        /// </summary>
        protected DeviceBasedLadderElementViewModel BasedLadderElementViewModel;

        /// <summary>
        /// Used to know if variable address is in invalid address list or value status is invalid
        /// </summary>
        protected bool InvalidValue;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the <see cref="LadderToolbarBase"/> is valid. Valid means both button state is valid and ladder element is valid.
        /// </summary>
        /// <value> <c>true</c> if valid; otherwise, <c>false</c>. </value>
        protected virtual bool IsValid
        {
            get { return IsLadderElementValid && IsOneButtonActivated; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="LadderToolbarBase"/> is OneButtonActivated
        /// </summary>
        protected abstract bool IsOneButtonActivated { get; }

        /// <summary>
        /// Gets a value indicating whether the <see cref="BasedLadderElementViewModel"/> is valid. 
        /// </summary>
        /// <value> <c>true</c> if valid; otherwise, <c>false</c>. </value>
        private bool IsLadderElementValid
        {
            get { return (BasedLadderElementViewModel.ValidationState & ValidationStates.Valid) == ValidationStates.Valid; }
        }

        /// <summary>
        /// Gets the monitorable plc object.
        /// </summary>
        /// <value>A <see cref="IMonitorableSingleObject"/> instance.</value>
        public IMonitorableSingleObject MonitorableObject
        {
            get
            {
                return BasedLadderElementViewModel != null ? BasedLadderElementViewModel.BaseObject as IMonitorableSingleObject : null;
            }
        }

        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="LadderToolbarBase"/> class.
        /// </summary>
        protected LadderToolbarBase()
        {
            ProjectContext = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            //Register event handlers to process load and unload when the content of control is valid
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Handles the <see cref="E:System.Windows.FrameworkElement.Unloaded"/> event.
        /// </summary>
        /// <param name="sender">The <see cref="System.Object"/> instance containing the event data.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnUnloaded(object sender, RoutedEventArgs e)
        {
            ProjectContext.ApplicationContext.PropertyChanged -= ApplicationContextOnPropertyChanged;
        }

        /// <summary>
        /// Handles the <see cref="E:System.Windows.FrameworkElement.Loaded" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        /// <RequirementTraceability href="TM_741_SampleTraceability.html#FC01S01.FE02S06.TCP21S12.TC21S12_12">TC21S12_12_TraceabilityTest</RequirementTraceability>
        protected virtual void OnLoaded(object sender, RoutedEventArgs e)
        {
            ProjectContext.ApplicationContext.PropertyChanged += ApplicationContextOnPropertyChanged;
            InvalidValue = false;
        }

        /// <summary>
        /// Handles the DataContextChanged event of the control and assigns the value to the <see cref="BasedLadderElementViewModel"/> field.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            BasedLadderElementViewModel = e.NewValue as DeviceBasedLadderElementViewModel;
        }

        private void ApplicationContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("ConnectedAndSync"))
            {
                Analyze();
            }
        }

        /// <summary>
        /// Analyzes the value and the button status.
        /// </summary>
        protected abstract void Analyze();

        /// <summary>
        /// Unsubscribes the base PLC object handlers.
        /// </summary>
        protected virtual void UnsubscribeBasePlcObjectHandlers()
        {
            if (BasedLadderElementViewModel.BaseObject != null)
            {
                BasedLadderElementViewModel.BaseObject.ValueStatusChanged -= BaseObjectOnValueStatusChanged;
            }
        }

        /// <summary>
        /// Subscribes the base PLC object handlers.
        /// </summary>
        protected virtual void SubscribeBasePlcObjectHandlers()
        {
            if (BasedLadderElementViewModel.BaseObject != null)
            {
                BasedLadderElementViewModel.BaseObject.ValueStatusChanged += BaseObjectOnValueStatusChanged;
            }
        }

        /// <summary>
        /// Invoked when the status of the <see cref="IMonitorableSingleObject" /> has changed. Updates the invalid value flag and analyzes again.
        /// </summary>
        /// <param name="sender">The <see cref="object" /> instance containing the event data.</param>
        /// <param name="e">The <see cref="ValueStatusEventArgs" /> instance containing the event data.</param>
        protected void BaseObjectOnValueStatusChanged(object sender, Entities.Events.ValueStatusEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Value))
            {
                InvalidValue = !e.IsValid;
                Analyze();
            }
        }
    }
}
