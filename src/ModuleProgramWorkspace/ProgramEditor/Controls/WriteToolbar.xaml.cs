using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Timers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{

    /// <summary>
    /// This class is used as write toolbar to set value directly in controller. 
    /// </summary>
    public partial class WriteToolbar
    {
        #region Fields

        /// <summary>
        /// Can be write dependecy property
        /// </summary>
        public static readonly DependencyProperty CanBeWriteProperty = DependencyProperty.Register(
            "CanBeWrite",
            typeof(bool),
            typeof(WriteToolbar),
            new UIPropertyMetadata(false, OnCanBeWritePropertyChangedCallback));

        /// <summary>
        /// Default dependecy property
        /// </summary>
        public static readonly DependencyProperty DefaultProperty = DependencyProperty.Register(
            "Default",
            typeof(bool),
            typeof(WriteToolbar),
            new UIPropertyMetadata(false, OnWriteStatusChangedCallback));

        /// <summary>
        /// Write zero dependecy property
        /// </summary>
        public static readonly DependencyProperty WriteZeroProperty = DependencyProperty.Register(
            "WriteZero",
            typeof(bool),
            typeof(WriteToolbar),
            new UIPropertyMetadata(false, OnWriteStatusChangedCallback));

        /// <summary>
        /// Write One dependecy property
        /// </summary>
        public static readonly DependencyProperty WriteOneProperty = DependencyProperty.Register(
            "WriteOne",
            typeof(bool),
            typeof(WriteToolbar),
            new UIPropertyMetadata(false, OnWriteStatusChangedCallback));

        /// <summary>
        /// Timer with 400 ms interval
        /// </summary>
        private Timer _timer;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether this instance [can be write].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [can be write]; otherwise, <c>false</c>.
        /// </value>
        public bool CanBeWrite
        {
            get
            {
                return (bool)GetValue(CanBeWriteProperty);
            }

            set
            {
                SetValue(CanBeWriteProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [default].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [default]; otherwise, <c>false</c>.
        /// </value>
        public bool Default
        {
            get
            {
                return (bool)GetValue(DefaultProperty);
            }

            set
            {
                SetValue(DefaultProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [write zero].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [write zero]; otherwise, <c>false</c>.
        /// </value>
        public bool WriteZero
        {
            get
            {
                return (bool)GetValue(WriteZeroProperty);
            }

            set
            {
                SetValue(WriteZeroProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [write one].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [write one]; otherwise, <c>false</c>.
        /// </value>
        public bool WriteOne
        {
            get
            {
                return (bool)GetValue(WriteOneProperty);
            }

            set
            {
                SetValue(WriteOneProperty, value);
            }
        }

        /// <summary>
        /// Gets the writable plc object.
        /// </summary>
        /// <value>A <see cref="IWritableBit"/> instance.</value>
        public IWritableBit MonitorableObject
        {
            get
            {
                return BasedLadderElementViewModel != null ? BasedLadderElementViewModel.BaseObject as IWritableBit : null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="WriteToolbar"/> is valid. Valid means both button state and value is valid.
        /// </summary>
        /// <value> <c>true</c> if valid; otherwise, <c>false</c>. </value>
        protected override bool IsValid
        {
            get { return CanBeWrite && base.IsValid && !Default; }
        }

        /// <summary>
        /// Gets a value indicating whether only one radio button selected.
        /// </summary>
        /// <value> <c>true</c> if valid; otherwise, <c>false</c>. </value>
        protected override bool IsOneButtonActivated
        {
            get
            {
                List<bool> observedStates = new List<bool> { WriteZero, WriteOne, Default };
                return observedStates.Count(b => b) == 1;
            }
        }

        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="WriteToolbar"/> class.
        /// </summary>
        public WriteToolbar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Event occured when user control is unloaded 
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        /// <RequirementTraceability href="TM_742_SampleTraceability.html#FC01S01.FE02S07.TCP20S12.TC20S12_22">TC20S12_22_TraceabilityTest</RequirementTraceability>
        /// <RequirementTraceability href="TM_742_SampleTraceability.html#FC01S01.FE02S06.TCP21S12.TC21S12_16">TC21S12_16_TraceabilityTest</RequirementTraceability>
        protected override void OnUnloaded(object sender, RoutedEventArgs e)
        {
            base.OnUnloaded(sender, e);
            _timer.Elapsed -= TimerOnElapsed;
            _timer.Dispose();
            _timer = null;
            InitializeWrite();
            if (BasedLadderElementViewModel != null)
            {
                BasedLadderElementViewModel.PropertyChanged -= BasedLadderElementViewModelOnPropertyChanged;
                if (MonitorableObject != null)
                {
                    CanBeWrite = false;
                    UnsubscribeBasePlcObjectHandlers();
                }
            }
        }

        /// <summary>
        /// Event occured when user control is loaded
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event argument</param>
        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);
            _timer = new Timer(400);
            _timer.Elapsed += TimerOnElapsed;
            CanBeWrite = false;
            Visibility = Visibility.Collapsed;
            if (BasedLadderElementViewModel != null)
            {
                BasedLadderElementViewModel.PropertyChanged += BasedLadderElementViewModelOnPropertyChanged;
                if (MonitorableObject != null)
                {
                    InvalidValue = WatchListHelper.Instance.InvalidAddress.Contains(BasedLadderElementViewModel.BaseObject.Address);
                    Analyze();
                    SubscribeBasePlcObjectHandlers();
                }
            }

            InitializeWrite();
        }

        private static void OnCanBeWritePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var writeToolbar = d as WriteToolbar;
            if (writeToolbar != null)
            {
                writeToolbar.Visibility = writeToolbar.CanBeWrite ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private static void OnWriteStatusChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var writeToolbar = d as WriteToolbar;
            if (writeToolbar != null)
            {
                writeToolbar.UpdateWriteModel();
            }
        }

        private void TimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            AsyncHelper.ExecuteActionInMainThread(() =>
                {
                    InitializeWrite();

                    //the too frequent write is forbidden
                    if (_timer != null)
                    {
                        _timer.Stop();
                    }
                });
        }

        private void BasedLadderElementViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DeviceBasedLadderElementViewModel vm = sender as DeviceBasedLadderElementViewModel;
            if (vm != null)
            {
                if (e.PropertyName.Equals("BaseObjectChanging"))
                {
                    if (MonitorableObject != null)
                    {
                        CanBeWrite = false;
                        UnsubscribeBasePlcObjectHandlers();
                    }
                }
                else if (e.PropertyName.Equals("BaseObject"))
                {
                    if (MonitorableObject != null)
                    {
                        Analyze();
                        SubscribeBasePlcObjectHandlers();
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the value can be written from the toolbar
        /// </summary>
        protected override void Analyze()
        {
            CanBeWrite =
                ProjectContext.ApplicationContext.ConnectedAndSync && MonitorableObject != null && MonitorableObject.CanWrite && WatchListHelper.IsValueWritableInProgram(BasedLadderElementViewModel.Descriptor) &&
                !InvalidValue;
        }

        /// <summary>
        /// Method to update the value
        /// </summary>
        private void UpdateWriteModel()
        {
            if (IsValid)
            {
                UnsubscribeBasePlcObjectHandlers();
                //Booleans write the data directly
                var boolVariable = MonitorableObject as IWritableBoolean;
                if (boolVariable != null)
                {
                    boolVariable.WriteMonitorableValue(WriteOne);
                }
                else
                {
                    //if not boolean we might have to use the index on the ladder
                    var inWatchList = MonitorableObject;
                    if (inWatchList != null)
                    {
                        if (inWatchList is IWritableBitExtraction<Int16> || inWatchList is IWritableBitExtraction<UInt16>)
                        {
                            int value;
                            if (int.TryParse(inWatchList.GetRuntimeValue(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                            {
                                int index;
                                string[] bitExtraction = BasedLadderElementViewModel.Descriptor.ToUpperInvariant().Split(new[] { ":X" }, StringSplitOptions.RemoveEmptyEntries);
                                if (bitExtraction.Length != 2 || !int.TryParse(bitExtraction[1], out index))
                                {
                                    throw new InvalidOperationException("Cannot get bit extraction index");
                                }

                                var int16Variable = MonitorableObject as IWritableBitExtraction<Int16>;
                                if (int16Variable != null)
                                {
                                    int16Variable.WriteMonitorableValue(ValueTobaseNumberHelper.Int16ReplaceBit(value, index, WriteOne));
                                }

                                var uint16Variable = MonitorableObject as IWritableBitExtraction<UInt16>;
                                if (uint16Variable != null)
                                {
                                    uint16Variable.WriteMonitorableValue(ValueTobaseNumberHelper.UInt16ReplaceBit(value, index, WriteOne));
                                }
                            }
                        }
                    }
                }

                SubscribeBasePlcObjectHandlers();

                //to prevent too frequent write
                if (_timer != null)
                {
                    _timer.Start();
                }
            }
            else
            {
                UnsubscribeBasePlcObjectHandlers();
            }
        }

        /// <summary>
        /// Initializes the write.
        /// </summary>
        private void InitializeWrite()
        {
            Default = true;
            WriteZero = false;
            WriteOne = false;
        }
    }
}
