/*
 * Checks the double bar graph's bounds, and serves the alarm list, the navigation destination and
 * the function action of the current event to the view. Function properties read the current
 * event's action by position: item 1 holds the variable and item 2 the value. An invalid input
 * does not throw; it replaces the selector's data object with an ErrorParameterViewModel carrying
 * an error key. Setters mark the application changed through _kpApplication.ForceDirtyIfNeeded
 * after writing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities.Display;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;
using DisplayPage = JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DisplayPage;
using AlarmItem = JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template.AlarmVizuPage.AlarmItem;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    public partial class DisplayEditorPresenter : DisplayControllerBase<IDisplayEditorView>, IDisplayValidator, IDataErrorInfo
    {
        #region Double BarGraph

        /// <summary>
        /// Stores the typed min and max of the first bar, then parses each with IsValidMinMaxValue.
        /// Each selector gets a WordValueViewModel with the parsed number, or a required
        /// DisplayInvalidValue error keeping the typed text. When both parse but violate the order,
        /// both selectors get a DisplayMinMaxConstraint error instead.
        /// </summary>
        private void DbleCheckMin1Max1(string min, string max)
        {
            _dbleMin1 = min;
            _dbleMax1 = max;

            int minValue;
            int maxValue;
            // Both bounds are checked against the data object of DbleValue1Selector, not against
            // each other.
            bool minIsValidValue = IsValidMinMaxValue(_dbleMin1, DbleValue1Selector.DataObject, out minValue);
            bool maxIsValidValue = IsValidMinMaxValue(_dbleMax1, DbleValue1Selector.DataObject, out maxValue);

            // Equal bounds count as a violation because the test is min >= max: min 5 with max 5
            // puts the constraint error on both selectors.
            if (minIsValidValue && maxIsValidValue && minValue >= maxValue)
            {
                // Constraint errors carry only the value and error key, with no parameter key or
                // required flag.
                DbleMin1Selector.SetDataObject(new ErrorParameterViewModel
                {
                    Value = DbleMin1,
                    ErrorKey = "DisplayMinMaxConstraint",
                });
                DbleMax1Selector.SetDataObject(new ErrorParameterViewModel
                {
                    Value = DbleMax1,
                    ErrorKey = "DisplayMinMaxConstraint",
                });
            }
            else
            {
                if (minIsValidValue)
                {
                    DbleMin1Selector.SetDataObject(new WordValueViewModel(minValue));
                }
                else
                {
                    DbleMin1Selector.SetDataObject(new ErrorParameterViewModel
                    {
                        Value = _dbleMin1,
                        ParameterKey = "Min1",
                        IsRequired = true,
                        ErrorKey = "DisplayInvalidValue",
                    });
                }

                if (maxIsValidValue)
                {
                    DbleMax1Selector.SetDataObject(new WordValueViewModel(maxValue));
                }
                else
                {
                    DbleMax1Selector.SetDataObject(new ErrorParameterViewModel
                    {
                        Value = _dbleMax1,
                        ParameterKey = "Max1",
                        IsRequired = true,
                        ErrorKey = "DisplayInvalidValue",
                    });
                }
            }
            // Marks the application changed after the selectors were rewritten, whichever branch
            // ran.
            _kpApplication.ForceDirtyIfNeeded();
        }

        /// <summary>
        /// Same checks as DbleCheckMin1Max1 for the second bar. It uses the second value's data
        /// object and the Min2 and Max2 parameter keys.
        /// </summary>
        private void DbleCheckMin2Max2(string min, string max)
        {
            _dbleMin2 = min;
            _dbleMax2 = max;

            int minValue;
            int maxValue;
            bool minIsValidValue = IsValidMinMaxValue(_dbleMin2, DbleValue2Selector.DataObject, out minValue);
            bool maxIsValidValue = IsValidMinMaxValue(_dbleMax2, DbleValue2Selector.DataObject, out maxValue);

            if (minIsValidValue && maxIsValidValue && minValue >= maxValue)
            {
                DbleMin2Selector.SetDataObject(new ErrorParameterViewModel
                {
                    Value = DbleMin2,
                    ErrorKey = "DisplayMinMaxConstraint",
                });
                DbleMax2Selector.SetDataObject(new ErrorParameterViewModel
                {
                    Value = DbleMax2,
                    ErrorKey = "DisplayMinMaxConstraint",
                });
            }
            else
            {
                if (minIsValidValue)
                {
                    DbleMin2Selector.SetDataObject(new WordValueViewModel(minValue));
                }
                else
                {
                    DbleMin2Selector.SetDataObject(new ErrorParameterViewModel
                    {
                        Value = _dbleMin2,
                        ParameterKey = "Min2",
                        IsRequired = true,
                        ErrorKey = "DisplayInvalidValue",
                    });
                }

                if (maxIsValidValue)
                {
                    DbleMax2Selector.SetDataObject(new WordValueViewModel(maxValue));
                }
                else
                {
                    DbleMax2Selector.SetDataObject(new ErrorParameterViewModel
                    {
                        Value = _dbleMax2,
                        ParameterKey = "Max2",
                        IsRequired = true,
                        ErrorKey = "DisplayInvalidValue",
                    });
                }
            }
            _kpApplication.ForceDirtyIfNeeded();
        }

        /// <summary>
        /// Sets every selector of both bars to null, every text to empty and both edit flags to
        /// false. It then raises a change for each property, so bound controls clear too. The
        /// fields are reset first, so each notification already reads the reset value.
        /// </summary>
        private void ResetDoubleBarGraphVariables()
        {
            _dbleValue1Selector = null;
            _dbleValue1 = string.Empty;
            _dbleValue2Selector = null;
            _dbleValue2 = string.Empty;
            _dbleUnit1Selector = null;
            _dbleUnit1 = string.Empty;
            _dbleUnit2Selector = null;
            _dbleUnit2 = string.Empty;
            _dbleMin1Selector = null;
            _dbleMin1 = string.Empty;
            _dbleMin2Selector = null;
            _dbleMin2 = string.Empty;
            _dbleMax1Selector = null;
            _dbleMax1 = string.Empty;
            _dbleMax2Selector = null;
            _dbleMax2 = string.Empty;
            _dbleEdit1Selector = null;
            _dbleEdit1 = false;
            _dbleEdit2Selector = null;
            _dbleEdit2 = false;

            RaisePropertyChanged("DbleValue1Selector");
            RaisePropertyChanged("DbleValue1");
            RaisePropertyChanged("DbleValue2Selector");
            RaisePropertyChanged("DbleValue2");
            RaisePropertyChanged("DbleUnit1Selector");
            RaisePropertyChanged("DbleUnit1");
            RaisePropertyChanged("DbleUnit2Selector");
            RaisePropertyChanged("DbleUnit2");
            RaisePropertyChanged("DbleMin1Selector");
            RaisePropertyChanged("DbleMin1");
            RaisePropertyChanged("DbleMin2Selector");
            RaisePropertyChanged("DbleMin2");
            RaisePropertyChanged("DbleMax1Selector");
            RaisePropertyChanged("DbleMax1");
            RaisePropertyChanged("DbleMax2Selector");
            RaisePropertyChanged("DbleMax2");
            RaisePropertyChanged("DbleEdit1Selector");
            RaisePropertyChanged("DbleEdit1");
            RaisePropertyChanged("DbleEdit2Selector");
            RaisePropertyChanged("DbleEdit2");
        }

        #endregion Double BarGraph

        /// <summary> Gets the destination names. </summary>
        public ObservableCollection<Tuple<object, object>> AvailableDestinations { get { return NavigationViewModel.AvailableDestinations; } }

        /// <summary> Gets or sets the alarms. </summary>
        public ObservableCollection<AlarmItem> Alarms
        {
            get
            {
                // Null when no alarm page is loaded.
                return _alarmVisuPage == null ? null : _alarmVisuPage.AlarmItems;
            }
            set
            {
                // Without an alarm page the assignment is ignored and no change is raised.
                if (_alarmVisuPage != null)
                {
                    _alarmVisuPage.AlarmItems = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Alarms"));
                }
            }
        }

        /// <summary> Gets or sets the selected alarm item. </summary>
        public AlarmItem SelectedItemAlarm { get; set; }

        /// <summary> Gets or sets the selected alarm items. </summary>
        public List<AlarmItem> SelectedAlarms { get; set; }

        /// <summary> Gets the remove alarm command. </summary>
        public ICommand RemoveAlarmCommand
        {
            get
            {
                if (_removeAlarmCommand == null)
                {
                    // Created on first read and reused afterwards, so every binding gets the same
                    // command.
                    _removeAlarmCommand = new RelayCommand(DeleteSelectedItemAlarmExecute, CanDeleteSelectedItemAlarm);
                }
                return _removeAlarmCommand;
            }
        }

        /// <summary> Checks if one can remove the selected item alarm. </summary>
        private bool CanDeleteSelectedItemAlarm()
        {
            // Needs both a focused alarm and a selection list.
            return SelectedItemAlarm != null && SelectedAlarms != null;
        }

        /// <summary> Removes the selected item alarm. </summary>
        private void DeleteSelectedItemAlarmExecute()
        {
            if (SelectedAlarms == null)
            {
                return;
            }

            // Each selected alarm removes itself through DeleteItem. The list is written to the
            // model once, after the loop.
            foreach (AlarmItem alarmItem in SelectedAlarms)
            {
                alarmItem.DeleteItem();
            }

            AlarmsSaveToModel();

            // Moves the focus to the first remaining alarm. If none remain, SelectedItemAlarm
            // keeps its previous value.
            if (Alarms.Count > 0)
            {
                SelectedItemAlarm = Alarms[0];
                RaisePropertyChanged("SelectedItemAlarm");
            }
        }

        /// <summary>
        /// Level5OrMore compares this by enum order: any level at or above
        /// RANGE_BFP_ADVANCED_FUNCTIONS counts.
        /// </summary>
        public ManagementLevel CurrentFunctionalLevel { get; private set; }

        /// <summary>
        /// Indicates whether the current functional level is at least the advanced functions level
        /// </summary>
        public bool Level5OrMore { get { return CurrentFunctionalLevel >= ManagementLevel.RANGE_BFP_ADVANCED_FUNCTIONS; } }

        /// <summary>
        /// Return true if the password is locked or application is connected to a run time target.
        /// </summary>
        public bool IsLockedOrConnected { get { return CurrentProject.IsPasswordLocked || ApplicationContext.IsConnected; } }

        /// <summary>
        /// Reads and writes the destination only when the current event's action is a navigation.
        /// Otherwise it reads as empty and a write is dropped.
        /// </summary>
        public string NavigationDestination
        {
            get
            {
                if (CurrentEvent != null)
                {
                    var actionNavigation = CurrentEvent.Action as NavigationViewModel;
                    if (actionNavigation != null)
                    {
                        return actionNavigation.Destination;
                    }
                }
                return string.Empty;
            }
            set
            {
                if (CurrentEvent != null)
                {
                    var actionNavigation = CurrentEvent.Action as NavigationViewModel;
                    if (actionNavigation != null)
                    {
                        actionNavigation.Destination = value;
                    }
                    // The application is marked changed whenever an event is current, even if its
                    // action is not a navigation.
                    _kpApplication.ForceDirtyIfNeeded();
                }
            }
        }

        #region Functions
        public ParameterSelectorProperty FunctionVariableProperty
        {
            get
            {
                // Null unless the action is a function with at least two items, or when item 1 is
                // not a ParameterSelectorProperty.
                if (CurrentEvent != null && CurrentEvent.Action != null && CurrentEvent.Action is FunctionViewModel && CurrentEvent.Action.Count >= 2)
                {
                    return CurrentEvent.Action[1] as ParameterSelectorProperty;
                }

                return null;
            }
        }

        public string FunctionVariableValue
        {
            get
            {
                ParameterSelectorProperty functionVariableProperty = FunctionVariableProperty;

                // The cached text is refreshed from the selector's data object when one exists, so
                // a value set elsewhere shows. Without one, the last typed text is returned.
                if (functionVariableProperty != null && functionVariableProperty.DataObject != null)
                {
                    _functionVariableValue = functionVariableProperty.DataObject.DisplayedText;
                }

                // Null or whitespace-only text reads as empty.
                return !string.IsNullOrWhiteSpace(_functionVariableValue) ? _functionVariableValue : string.Empty;
            }
            set
            {
                // Upper-cased before validation, so mw1 is checked and stored as MW1.
                _functionVariableValue = value.ToUpperInvariant();

                ParameterSelectorProperty functionVariableProperty = FunctionVariableProperty;

                if (functionVariableProperty != null)
                {
                    // A variable valid for the current function type is written into the selector.
                    // An invalid one replaces the data object with a required DisplayInvalidValue
                    // error that keeps the typed text.
                    if (DisplayValidationHelper.IsValidFunctionVariable(_functionVariableValue, FunctionType))
                    {
                        // Taken before the write, so a change of memory size can be detected
                        // afterwards.
                        DisplayValidationHelper.MemorySize memorySizeBefore = DisplayValidationHelper.GetMemorySize(functionVariableProperty.DataObject);

                        DisplayValidationHelper.SetVariableValueComplex(_functionVariableValue, functionVariableProperty, "DisplayInvalidValue", false);

                        // For a min/max bar graph, a variable of another memory size (a word
                        // replaced by a double word, for example) makes the stored min and max be
                        // checked again. Their validator owners are then reset. The FunctionMin
                        // and FunctionMax notifications are queued on the dispatcher instead of
                        // raised at once.
                        if (FunctionType == FunctionType.BarGraphMaxMin && memorySizeBefore != DisplayValidationHelper.GetMemorySize(functionVariableProperty.DataObject))
                        {
                            SetFunctionMinMax(_functionMin, _functionMax);
                            FunctionMinProperty.DataObject.SetCleanValidatorOwner(SelectedPage, this, EventSelectorProperty.GetApplicationOwnerTypeFromEventType(CurrentEvent.Event));
                            FunctionMaxProperty.DataObject.SetCleanValidatorOwner(SelectedPage, this, EventSelectorProperty.GetApplicationOwnerTypeFromEventType(CurrentEvent.Event));
                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action)(() => { RaisePropertyChanged("FunctionMin"); }));
                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() => { RaisePropertyChanged("FunctionMax"); }));
                        }
                    }
                    else
                    {
                        functionVariableProperty.SetDataObject(new ErrorParameterViewModel
                        {
                            Value = _functionVariableValue,
                            ParameterKey = "Variable",
                            IsRequired = true,
                            ErrorKey = "DisplayInvalidValue"
                        });
                    }

                    // Whatever the selector now holds, valid value or error, gets the selected
                    // page and the owner type derived from the current event as its validator
                    // owner.
                    functionVariableProperty.DataObject.SetCleanValidatorOwner(SelectedPage, this, EventSelectorProperty.GetApplicationOwnerTypeFromEventType(CurrentEvent.Event));

                    OnPropertyChanged(new PropertyChangedEventArgs("FunctionVariableValue"));

                    // For Set and min/max bar graph, the stored value is assigned again through
                    // FunctionValue so it is checked against the new variable.
                    if (FunctionType == FunctionType.Set || FunctionType == FunctionType.BarGraphMaxMin)
                    {
                        FunctionValue = _functionValue;
                    }
                    // The value and its tooltip are re-raised through the dispatcher queue at
                    // Loaded priority, after the current work, not immediately.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action)(() => { RaisePropertyChanged("FunctionValue"); }));
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action)(() => { RaisePropertyChanged("FunctionValueTooltip"); }));
                    // Called with null arguments to rerun the current event's change handling
                    // after the edit.
                    CurrentEvent_PropertyChanged(null, null);
                }
                // Runs whenever the setter is called, even when the action has no variable item.
                _kpApplication.ForceDirtyIfNeeded();
            }
        }

        /// <summary>
        /// Reads Clear when there is no current event or its action is not a function.
        /// </summary>
        public FunctionType FunctionType
        {
            get
            {
                if (CurrentEvent != null)
                {
                    var action = CurrentEvent.Action as FunctionViewModel;

                    if (action != null)
                    {
                        if (CurrentEvent.Action.Count < 2)
                        {
                            (CurrentEvent.Action as FunctionViewModel).Id = action.Id;
                        }

                        return action.Id;
                    }
                }

                return FunctionType.Clear;
            }
            set
            {
                if (CurrentEvent != null)
                {
                    var action = CurrentEvent.Action as FunctionViewModel;
                    if (action != null)
                    {
                        // A new type clears the function fields shown in the UI before the event's
                        // change handling reruns.
                        action.Id = value;
                        ClearFunctionUi();
                        CurrentEvent_PropertyChanged(null, null);
                    }
                    _kpApplication.ForceDirtyIfNeeded();
                }
            }
        }

        public ParameterSelectorProperty FunctionValueProperty
        {
            get
            {
                // Null unless the action is a function with at least three items, or when item 2
                // is not a ParameterSelectorProperty.
                if (CurrentEvent != null && CurrentEvent.Action != null && CurrentEvent.Action is FunctionViewModel && CurrentEvent.Action.Count >= 3)
                {
                    return CurrentEvent.Action[2] as ParameterSelectorProperty;
                }

                return null;
            }
        }

        /// <summary>
        /// Gives the accepted forms and range of the value from the variable's memory size. For
        /// Set, a bit gives [0..1], a word [-32768..32767], a double word the 32-bit signed range
        /// and an unknown size [0..65535]. A min/max bar graph always gives the word form. Any
        /// other function type, or a missing variable or data object, gives empty.
        /// </summary>
        public string FunctionValueTooltip
        {
            get
            {
                if (FunctionVariableProperty == null)
                {
                    return string.Empty;
                }

                if (FunctionVariableProperty.DataObject == null)
                {
                    return string.Empty;
                }

                DisplayValidationHelper.MemorySize memorySize = DisplayValidationHelper.GetMemorySize(FunctionVariableProperty.DataObject);

                switch (FunctionType)
                {
                    case FunctionType.Set:
                        switch (memorySize)
                        {
                            case DisplayValidationHelper.MemorySize.Bit:
                                return "%Ix.y, %Qx.y, %Mx, %Sx, [0..1]";

                            case DisplayValidationHelper.MemorySize.Word:
                                return "%IWx.y, %IWSx.y, %QWx.y, %QWSx.y, %MWx, %KWx, [-32768..32767]";

                            case DisplayValidationHelper.MemorySize.DWord:
                                return "%MDx, [-2147483648..2147483647]";

                            case DisplayValidationHelper.MemorySize.Unknown:
                                return "%SWx, [0..65535]";

                        }
                        // A memory size outside the four cases leaves the inner switch and reaches
                        // the empty text at the end.
                        break;

                    case FunctionType.BarGraphMaxMin:
                        return "%MWx, [-32768..32767]";

                    default:
                        return string.Empty;
                }

                return string.Empty;
            }
        }
        #endregion
    }
}
