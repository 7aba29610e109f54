/*
 * Binds the presenter to bar-graph pages. It covers the bounds and edit mode of a monitored
 * variable, and the two variables and first unit of a double bar graph. Typed bounds are cached as
 * text, checked against the monitored variable with the presenter's IsValidMinMaxValue, and stored
 * on the page's properties as a WordValueViewModel or an ErrorParameterViewModel. Double bar graph
 * selectors are looked up by name in the selected DoubleBarGraphTemplate on first use and then
 * cached. Each changed operand is attached to the selected page with the Custom owner type.
 * Setters notify under their own name and a shorter or graph name, some of them deferred through
 * the WPF dispatcher.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    public partial class DisplayEditorPresenter : DisplayControllerBase<IDisplayEditorView>,
        IDisplayValidator, IDataErrorInfo
    {
        #region Properties -------------------------------------------------

        /// <summary>
        /// Text of the monitored variable's lower bound. While the cache is empty it is taken from
        /// the stored operand's DisplayedText, and an empty result reads as an empty string.
        /// </summary>
        public string VariableMonitoredMin
        {
            get
            {
                if (String.IsNullOrEmpty(_variableMonitoredMin) &&
                    VariableMonitoredMinProperty != null && VariableMonitoredMinProperty.DataObject != null)
                {
                    _variableMonitoredMin = _variableMonitoredMinProperty.DataObject.DisplayedText;
                }

                if (!String.IsNullOrEmpty(_variableMonitoredMin))
                {
                    return _variableMonitoredMin;
                }

                return String.Empty;
            }
            set
            {
                // Validates the new min together with the last max text, then attaches both
                // resulting operands to the page with the Custom owner, since either may have been
                // replaced.
                SetMinMax(value, _variableMonitoredMax);

                (VariableMonitoredMinProperty.DataObject as DisplayValidatorViewModel).SetCleanValidatorOwner(SelectedPage,
                                                                                                                this,
                                                                                                                ApplicationOwnerType.Custom);
                (VariableMonitoredMaxProperty.DataObject as DisplayValidatorViewModel).SetCleanValidatorOwner(SelectedPage,
                                                                                                                this,
                                                                                                                ApplicationOwnerType.Custom);

                // Notifies under both VariableMonitoredMin and Min so either binding name
                // refreshes; the upper bound's two names are raised later through the dispatcher
                // at Normal priority, after this setter has returned.
                OnPropertyChanged(new PropertyChangedEventArgs("VariableMonitoredMin"));
                OnPropertyChanged(new PropertyChangedEventArgs("Min"));

                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                                            new Action(() => RaisePropertyChanged("VariableMonitoredMax")));

                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                                            new Action(() => RaisePropertyChanged("Max"))); 
            }
        }

        /// <summary>
        /// Stores both bound texts and rebuilds both operands by the same rule as
        /// SetFunctionMinMax, but checked against the monitored variable. Example with an MW
        /// variable: "0" and "100" give two word values, "100" and "0" give two
        /// DisplayMinMaxConstraint errors, and "x" with "100" gives a Min error and a word value of
        /// 100. Both bound properties are used without checks, so they must be present when this
        /// runs.
        /// </summary>
        private void SetMinMax(string min, string max)
        {
            _variableMonitoredMin = min;
            _variableMonitoredMax = max;

            int minValue;
            int maxValue;

            Boolean isValidMinValue = IsValidMinMaxValue(_variableMonitoredMin, VariableMonitoredProperty.DataObject, out minValue);
            Boolean isValidMaxValue = IsValidMinMaxValue(_variableMonitoredMax, VariableMonitoredProperty.DataObject, out maxValue);

            // Equal bounds also count as a violation, since min must be strictly below max.
            if (isValidMinValue && isValidMaxValue && minValue >= maxValue)
            {
                // The constraint errors keep the typed text but set no ParameterKey or IsRequired,
                // unlike the invalid-value errors further down.
                TextParameterViewModel dataObject = new ErrorParameterViewModel()
                                                        {
                                                            Value = VariableMonitoredMin,
                                                            ErrorKey = "DisplayMinMaxConstraint"
                                                        };
                VariableMonitoredMinProperty.SetDataObject(dataObject);

                TextParameterViewModel dataObject2 = new ErrorParameterViewModel()
                                                        {
                                                            Value = VariableMonitoredMax,
                                                            ErrorKey = "DisplayMinMaxConstraint"
                                                        };

                VariableMonitoredMaxProperty.SetDataObject(dataObject2);
            }
            else
            {
                // Otherwise each bound is judged on its own, and an accepted one becomes a
                // WordValueViewModel holding the parsed number.
                if (isValidMinValue)
                {
                    ValueParameterViewModel dataObject = new WordValueViewModel(minValue);
                    VariableMonitoredMinProperty.SetDataObject(dataObject);
                }
                else
                {
                    TextParameterViewModel dataObject = new ErrorParameterViewModel()
                                                            {
                                                                Value = _variableMonitoredMin,
                                                                ParameterKey = "Min",
                                                                IsRequired = true,
                                                                ErrorKey = "DisplayInvalidValue"
                                                            };

                    VariableMonitoredMinProperty.SetDataObject(dataObject);
                }

                if (isValidMaxValue)
                {
                    ValueParameterViewModel dataObject = new WordValueViewModel(maxValue);
                    VariableMonitoredMaxProperty.SetDataObject(dataObject);
                }
                else
                {
                    TextParameterViewModel dataObject = new ErrorParameterViewModel()
                                                            {
                                                                Value = _variableMonitoredMax,
                                                                ParameterKey = "Max",
                                                                IsRequired = true,
                                                                ErrorKey = "DisplayInvalidValue"
                                                            };

                    VariableMonitoredMaxProperty.SetDataObject(dataObject);
                }
            }

            // The dirty flag is forced whatever the outcome, including when both bounds were
            // rejected.
            _kpApplication.ForceDirtyIfNeeded();
        }

        /// <summary>
        /// Upper-bound counterpart of VariableMonitoredMin, with the same cache and empty-string
        /// rules.
        /// </summary>
        public string VariableMonitoredMax
        {
            get
            {
                if (String.IsNullOrEmpty(_variableMonitoredMax) &&
                    VariableMonitoredMaxProperty != null && VariableMonitoredMaxProperty.DataObject != null)
                {
                    _variableMonitoredMax = _variableMonitoredMaxProperty.DataObject.DisplayedText;
                }

                if (!String.IsNullOrEmpty(_variableMonitoredMax))
                {
                    return _variableMonitoredMax;
                }

                return String.Empty;
            }
            set
            {
                // Validates with the last min text; the min names are refreshed later through the
                // dispatcher, because the min operand may have gained or lost a constraint error.
                SetMinMax(_variableMonitoredMin, value);

                (VariableMonitoredMinProperty.DataObject as DisplayValidatorViewModel).SetCleanValidatorOwner(SelectedPage,
                                                                                                                this,
                                                                                                                ApplicationOwnerType.Custom);
                (VariableMonitoredMaxProperty.DataObject as DisplayValidatorViewModel).SetCleanValidatorOwner(SelectedPage, 
                                                                                                                this, 
                                                                                                                ApplicationOwnerType.Custom);

                OnPropertyChanged(new PropertyChangedEventArgs("VariableMonitoredMax"));
                OnPropertyChanged(new PropertyChangedEventArgs("Max"));

                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                                            new Action(() => RaisePropertyChanged("VariableMonitoredMin")));

                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                                            new Action(() => RaisePropertyChanged("Min")));
            }
        }

        /// <summary>
        /// This allows us to know the edit-mode of the graphical element for the selected Page.
        /// That the checkbox ".. allow users to modify ... in running machine" is checked or not
        /// </summary>
        public bool EditVariableMonitored
        {
            get
            {
                // When the edit property is present its Value replaces the cached field; otherwise
                // the last value written is returned.
                if (editVariableMonitoredProperty != null)
                {
                    _editMonitoredVariable =
                        _editVariableMonitoredProperty.Value;
                }

                return _editMonitoredVariable;
            }
            set
            {
                // The flag is written to both the field and the page property before notifications
                // are raised under both EditVariableMonitored and Edit.
                _editMonitoredVariable = value;

                editVariableMonitoredProperty.Value = value;

                OnPropertyChanged(new PropertyChangedEventArgs("EditVariableMonitored"));
                OnPropertyChanged(new PropertyChangedEventArgs("Edit"));

                // The selected page is then told that its events, elements and properties changed,
                // so anything on that page that depends on the edit mode is refreshed.
                SelectedPage.EventsChanged(null, null);
                SelectedPage.ElementsChanged(null, null);
                SelectedPage.PropertyChanged();
            }
        }

        #region Double BarGraph --------------------------------------------

        /// <summary>
        /// Gets the double bar graph tool tip.
        /// </summary>
        /// <value>The double bar graph tool tip.</value>
        public string DoubleBarGraphTooltip
        {
            // Fixed hint text listing address forms, the same whatever page is selected.
            get
            {
                return "%IWx.y, %QWx.y, %MWx, %MDx, %SWx";
            }
        }

        /// <summary>
        /// Gets the bar graph value 1 selector.
        /// </summary>
        /// <value>The bar graph value 1 selector.</value>
        public ContentSelectorProperty DbleValue1Selector
        {
            get
            {
                // The selector is looked up by name in the selected page only while the field is
                // null. Once found it is reused, and later calls no longer consult SelectedPage.
                // The field stays null, and the lookup repeats, while the selected page is not a
                // DoubleBarGraphTemplate or has no GraphValue1 content selector.
                if (_dbleValue1Selector == null)
                {
                    DoubleBarGraphTemplate dbleTmpl = SelectedPage as DoubleBarGraphTemplate;

                    if (dbleTmpl != null)
                    {
                        _dbleValue1Selector = dbleTmpl.FirstOrDefault(a => a.Name == "GraphValue1") as ContentSelectorProperty;
                    }
                }

                return _dbleValue1Selector;
            }
        }

        /// <summary>
        /// Gets the name of the bar graph value 1.
        /// </summary>
        /// <value>The name of the bar graph value 1.</value>
        public string DbleValue1
        {
            get
            {
                // The cached text is refreshed from the operand only while it is empty, so a
                // rejected name is not overwritten by the stored one.
                if (String.IsNullOrEmpty(_dbleValue1) && DbleValue1Selector != null && DbleValue1Selector.DataObject != null)
                {
                    _dbleValue1 = _dbleValue1Selector.DataObject.DisplayedText;
                }

                if (!String.IsNullOrEmpty(_dbleValue1))
                {
                    return _dbleValue1;
                }

                return String.Empty;
            }
            set
            {
                // Always convert to upper case
                _dbleValue1 = value.ToUpperInvariant();

                // The dirty flag below is forced even when the selector is missing, although
                // nothing else changes in that case.
                if (DbleValue1Selector != null)
                {
                    // validate the name entered first
                    if (DisplayValidationHelper.IsValidVariableType(_dbleValue1, DisplayVariableTypeAllowedEnum.ReadOnly))
                    {
                        // The memory size of the current variable is recorded before the new name
                        // is applied, so a change of size can be detected afterwards.
                        DisplayValidationHelper.MemorySize memorySize = DisplayValidationHelper.GetMemorySize(DbleValue1Selector.DataObject);
                        DisplayValidationHelper.SetVariableValueComplex(_dbleValue1, DbleValue1Selector, "DisplayInvalidValue", false);
                        // Only a change of memory size re-runs DbleCheckMin1Max1 on the last min
                        // and max texts and attaches both bound operands again; a rename that
                        // keeps the size leaves the bounds untouched.
                        if (memorySize != DisplayValidationHelper.GetMemorySize(DbleValue1Selector.DataObject))
                        {
                            DbleCheckMin1Max1(_dbleMin1, _dbleMax1);
                            (DbleMin1Selector.DataObject as DisplayValidatorViewModel).SetCleanValidatorOwner(SelectedPage,
                                                                                                                this,
                                                                                                                ApplicationOwnerType.Custom);
                            (DbleMax1Selector.DataObject as DisplayValidatorViewModel).SetCleanValidatorOwner(SelectedPage,
                                                                                                                this,
                                                                                                                ApplicationOwnerType.Custom);
                            // DbleMin1 is queued at Loaded priority and DbleMax1 at Normal; WPF
                            // dispatches Normal before Loaded, so the max notification is raised
                            // first.
                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Loaded,
                                new Action(() => RaisePropertyChanged("DbleMin1")));
                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                new Action(() => RaisePropertyChanged("DbleMax1")));
                        }
                    }
                    else
                    {
                        // A name that fails the read-only variable check is kept as text in an
                        // error placeholder, so the box still shows what was typed.
                        TextParameterViewModel dataObject = new ErrorParameterViewModel()
                                                            {
                                                                Value = _dbleValue1,
                                                                ParameterKey = "Variable",
                                                                IsRequired = true,
                                                                ErrorKey = "DisplayInvalidValue"
                                                            };

                        DbleValue1Selector.SetDataObject(dataObject);
                    }

                    (DbleValue1Selector.DataObject as DisplayValidatorViewModel).SetCleanValidatorOwner(SelectedPage, this, ApplicationOwnerType.Custom);
                    
                    // By this point the selector's operand, valid or not, has been attached to the
                    // page; the view is notified under both DbleValue1 and GraphValue1.
                    OnPropertyChanged(new PropertyChangedEventArgs("DbleValue1"));
                    OnPropertyChanged(new PropertyChangedEventArgs("GraphValue1"));
                }

                _kpApplication.ForceDirtyIfNeeded();
            }
        }

        /// <summary>
        /// Gets the bar graph value 2 selector.
        /// </summary>
        /// <value>The bar graph value 2 selector.</value>
        public ContentSelectorProperty DbleValue2Selector
        {
            get
            {
                // Same lazy lookup and caching as DbleValue1Selector, for the GraphValue2 entry.
                if (_dbleValue2Selector == null)
                {
                    DoubleBarGraphTemplate dbleTmpl = SelectedPage as DoubleBarGraphTemplate;

                    if (dbleTmpl != null)
                    {
                        _dbleValue2Selector = dbleTmpl.FirstOrDefault(a => a.Name == "GraphValue2") as ContentSelectorProperty;
                    }
                }

                return _dbleValue2Selector;
            }
        }

        /// <summary>
        /// Gets the name of the bar graph value 2.
        /// </summary>
        /// <value>The name of the bar graph value 2.</value>
        public string DbleValue2
        {
            get
            {
                if (String.IsNullOrEmpty(_dbleValue2) && DbleValue2Selector != null && DbleValue2Selector.DataObject != null)
                {
                    _dbleValue2 = _dbleValue2Selector.DataObject.DisplayedText;
                }

                if (!String.IsNullOrEmpty(_dbleValue2))
                {
                    return _dbleValue2;
                }

                return String.Empty;
            }
            set
            {
                // Always convert to upper case
                _dbleValue2 = value.ToUpperInvariant();

                if (DbleValue2Selector != null)
                {
                    // validate the name entered first
                    if (DisplayValidationHelper.IsValidVariableType(_dbleValue2, DisplayVariableTypeAllowedEnum.ReadOnly))
                    {
                        DisplayValidationHelper.MemorySize memorySize = DisplayValidationHelper.GetMemorySize(DbleValue2Selector.DataObject);
                        DisplayValidationHelper.SetVariableValueComplex(_dbleValue2, DbleValue2Selector, "DisplayInvalidValue", false);
                        // Second-bar counterpart of the DbleValue1 setter. A change of memory size
                        // re-runs DbleCheckMin2Max2 on the last second-bar bounds, then queues
                        // DbleMin2 at Loaded priority and DbleMax2 at Normal.
                        if (memorySize != DisplayValidationHelper.GetMemorySize(DbleValue2Selector.DataObject))
                        {
                            DbleCheckMin2Max2(_dbleMin2, _dbleMax2);
                            (DbleMin2Selector.DataObject as DisplayValidatorViewModel).SetCleanValidatorOwner(SelectedPage,
                                                                                                              this,
                                                                                                              ApplicationOwnerType.Custom);
                            (DbleMax2Selector.DataObject as DisplayValidatorViewModel).SetCleanValidatorOwner(SelectedPage,
                                                                                                              this,
                                                                                                              ApplicationOwnerType.Custom);
                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Loaded,
                                new Action(() => RaisePropertyChanged("DbleMin2")));
                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                new Action(() => RaisePropertyChanged("DbleMax2")));
                            
                        }
                    }
                    else
                    {
                        // As for the first bar, an invalid name is kept as text in an error
                        // placeholder carrying the Variable key.
                        TextParameterViewModel dataObject = new ErrorParameterViewModel()
                                                            {
                                                                Value = _dbleValue2,
                                                                ParameterKey = "Variable",
                                                                IsRequired = true,
                                                                ErrorKey = "DisplayInvalidValue"
                                                            };

                        DbleValue2Selector.SetDataObject(dataObject);
                    }

                    (DbleValue2Selector.DataObject as DisplayValidatorViewModel).SetCleanValidatorOwner(SelectedPage, this, ApplicationOwnerType.Custom);

                    OnPropertyChanged(new PropertyChangedEventArgs("DbleValue2"));
                    OnPropertyChanged(new PropertyChangedEventArgs("GraphValue2"));
                }

                // The dirty flag is forced even without a selector, as in DbleValue1.
                _kpApplication.ForceDirtyIfNeeded();
            }
        }

        /// <summary>
        /// Gets the Bar graph unit selector.
        /// </summary>
        /// <value>The Bar graph unit selector.</value>
        public ContentSelectorProperty DbleUnit1Selector
        {
            get
            {
                if (_dbleUnit1Selector == null)
                {
                    DoubleBarGraphTemplate dbleTmpl = SelectedPage as DoubleBarGraphTemplate;

                    if (dbleTmpl != null)
                    {
                        // After the first successful lookup of Unit1, its data object is attached
                        // to the page with the Custom owner; the nested read of DbleUnit1Selector
                        // returns the field that was just set, so no second lookup happens.
                        _dbleUnit1Selector = dbleTmpl.FirstOrDefault(a => a.Name == "Unit1") as ContentSelectorProperty;
                        (DbleUnit1Selector.DataObject as DisplayValidatorViewModel).SetCleanValidatorOwner(SelectedPage,
                                                                                                           this,
                                                                                                           ApplicationOwnerType.Custom);
                    }
                }

                return _dbleUnit1Selector;
            }
        }

        #endregion Double BarGraph

        #endregion Properties
    }
}
