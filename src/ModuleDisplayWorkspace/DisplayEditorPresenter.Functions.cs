/*
 * Edits the operands of a function action in the display editor and keeps navigation targets
 * pointing at renamed pages. Text typed into the value, min and max boxes is cached, checked
 * against the variable chosen for the function, and stored on the matching
 * ParameterSelectorProperty of CurrentEvent.Action. What gets stored is either a typed value
 * object or an ErrorParameterViewModel that keeps the rejected text. Each setter then attaches the
 * new operand to the selected page for validation, raises change notifications, reruns
 * CurrentEvent_PropertyChanged and forces the dirty flag when needed. A page rename is written
 * into navigation actions, menu items and general events, and then into the home page setting.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.Entities.Display;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display;

using Microsoft.Practices.ServiceLocation;
using System.Windows.Threading;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    public partial class DisplayEditorPresenter : DisplayControllerBase<IDisplayEditorView>, IDisplayValidator, IDataErrorInfo
    {

        #region public properties

        /// <summary>
        /// Text shown in the function's value box; it holds either a %-prefixed variable name or a
        /// literal number.
        /// </summary>
        public string FunctionValue
        {
            get
            {
                // While nothing has been typed yet, the cached text is filled from the stored
                // operand's DisplayedText, so a loaded project shows its saved value; once
                // non-empty, the cache is returned as it is.
                ParameterSelectorProperty fXVal = FunctionValueProperty;
                if (string.IsNullOrEmpty(_functionValue) && fXVal != null && fXVal.DataObject != null)
                {
                    _functionValue = fXVal.DataObject.DisplayedText;
                }
                return _functionValue;
            }

            set
            {
                // A null value leaves the operand and the dirty state untouched; any other value
                // forces the dirty flag, even when no value property exists.
                if (value != null)
                {
                    ParameterSelectorProperty fXVal = FunctionValueProperty;
                    if (fXVal != null)
                    {
                        // Input is upper-cased before any check, so "%mw3" is stored and compared
                        // as "%MW3".
                        _functionValue = value.ToUpperInvariant();
                        // The value is only interpreted once a usable variable operand exists;
                        // with no variable, or with an error placeholder there, the current value
                        // operand is disposed instead.
                        if (FunctionVariableProperty.DataObject != null && !(FunctionVariableProperty.DataObject is ErrorParameterViewModel))
                        {
                            // A leading % selects the variable path; any other text is parsed as a
                            // number below.
                            if (_functionValue.StartsWith("%"))
                            {
                                // accept variable
                                if ((string.CompareOrdinal(_functionValue, _functionVariableValue) != 0) && DisplayValidationHelper.IsValidFunctionValue(_functionValue, this.FunctionType))
                                {                                    
                                    // Reached only when the text differs from the function's own
                                    // variable and IsValidFunctionValue accepts it for the current
                                    // FunctionType; the helper then builds the operand from the
                                    // text.
                                    DisplayValidationHelper.SetVariableValueComplex(_functionValue, fXVal, "DisplayInvalidValue", false);
                                    // For ComputeMinMax the resolved variable must also be
                                    // compatible with the function's variable; if it is not, the
                                    // operand just built is replaced by an error placeholder that
                                    // carries the typed text.
                                    if (this.FunctionType == FunctionType.ComputeMinMax && !DisplayValidationHelper.VariableCompatible(fXVal.DataObject, FunctionVariableProperty.DataObject))
                                    {
                                        fXVal.SetDataObject(new ErrorParameterViewModel() { Value = _functionValue, ParameterKey = "Variable", IsRequired = true, ErrorKey = "DisplayInvalidValue" });
                                    }
                                }
                                else
                                {
                                    // reject !
                                    fXVal.SetDataObject(new ErrorParameterViewModel() { Value = _functionValue, ParameterKey = "Variable", IsRequired = true, ErrorKey = "DisplayInvalidValue"});
                                }
                            }
                            else
                            {
                                // accept value
                                int val;
                                // A literal is accepted when IsValidValue parses it and it fits
                                // the range of the function's variable. For example, "300" fits an
                                // MW word but not an Mx bit. Accepted literals are stored as a
                                // WordValueViewModel.
                                if (IsValidValue(_functionValue, FunctionVariableProperty.DataObject, out val))
                                {
                                    fXVal.SetDataObject(new WordValueViewModel(val));
                                }
                                else
                                {
                                    // A rejected literal keeps the typed text in an error
                                    // placeholder, so the box still shows it along with the
                                    // DisplayInvalidValue message.
                                    fXVal.SetDataObject(new ErrorParameterViewModel() { Value = _functionValue, ParameterKey = "Value", IsRequired = true, ErrorKey = "DisplayInvalidValue" });
                                }
                            }
                        }
                        else
                        {
                            if (fXVal.DataObject != null)
                            {
                                // remove plugged variable
                                fXVal.DataObject.Dispose();
                            }
                        }
                        // Whatever operand ended up in place, error placeholders included, is
                        // attached to the selected page with the owner type derived from the
                        // current event; a disposed or missing operand is skipped.
                        if (fXVal.DataObject != null)
                        {
                            fXVal.DataObject.SetCleanValidatorOwner(SelectedPage, this, EventSelectorProperty.GetApplicationOwnerTypeFromEventType(CurrentEvent.Event));
                        }
                        OnPropertyChanged(new PropertyChangedEventArgs("FunctionValue"));
                        // Called with null sender and arguments, so the same handler that reacts
                        // to changes of the current event also runs after this edit.
                        CurrentEvent_PropertyChanged(null, null);
                    }
                    _kpApplication.ForceDirtyIfNeeded();                    
                }
            }
        }

        /// <summary>
        /// Parses the text as a 32-bit integer and checks it against the range of the target
        /// variable's type. It returns false when parsing fails or the object type is not one
        /// handled here. For LowerThan the signed 16-bit range applies whatever the variable.
        /// Example: "-5" with an MH memory variable fails the 0..65535 check, while with MW it
        /// passes.
        /// </summary>
        private bool IsValidValue(string value, DisplayDataObjectViewModel dataObjectViewModel, out int intValue)
        {
            if (Int32.TryParse(value, out intValue))
            {
                if (FunctionType == FunctionType.LowerThan)
                {
                    return intValue >= Int16.MinValue && intValue <= Int16.MaxValue;
                }
                MemoryVariableViewModel memVarViewModel = dataObjectViewModel as MemoryVariableViewModel;
                if (memVarViewModel != null)
                {
                    // Bit memories (Mi, Mx) take 0 or 1, MW and MF take the signed 16-bit range,
                    // and MH takes the unsigned 16-bit range; MD accepts any value that parsed,
                    // since its bounds equal those of int.
                    switch (memVarViewModel.Memory)
                    {                        
                        case MemoryType.Mi:
                        case MemoryType.Mx:
                            return intValue >= 0 && intValue <= 1;
                        case MemoryType.MW:
                        case MemoryType.MF:
                            return intValue >= Int16.MinValue && intValue <= Int16.MaxValue;
                        case MemoryType.MD:
                            return intValue >= Int32.MinValue && intValue <= Int32.MaxValue;
                        case MemoryType.MH:
                            return intValue >= 0 && intValue <= UInt16.MaxValue;
                        default:
                            return false;
                    }
                }
                // I/O bit variables take only 0 or 1, and other I/O variables take the signed
                // 16-bit range; any other object type falls through to false.
                if (dataObjectViewModel is IOBitVariableViewModel)
                {
                    return intValue >= 0 && intValue <= 1;
                }
                if (dataObjectViewModel is IOVariableViewModel)
                {
                    return intValue >= Int16.MinValue && intValue <= Int16.MaxValue;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies the same range rules as IsValidValue but without the LowerThan shortcut. It
        /// checks the min and max bounds here and in SetMinMax, and intValue holds the parsed
        /// number even when the range check then fails.
        /// </summary>
        private bool IsValidMinMaxValue(string value, DisplayDataObjectViewModel dataObjectViewModel, out int intValue)
        {
            if (Int32.TryParse(value, out intValue))
            {
                if (dataObjectViewModel is MemoryVariableViewModel)
                {
                    MemoryVariableViewModel memVarViewModel = (MemoryVariableViewModel)dataObjectViewModel;
                    switch (memVarViewModel.Memory)
                    {
                        case MemoryType.Mi:
                        case MemoryType.Mx:
                            return intValue >= 0 && intValue <= 1;
                        case MemoryType.MW:
                        case MemoryType.MF:
                            return intValue >= Int16.MinValue && intValue <= Int16.MaxValue;
                        case MemoryType.MD:
                            return intValue >= Int32.MinValue && intValue <= Int32.MaxValue;
                        case MemoryType.MH:
                            return intValue >= 0 && intValue <= UInt16.MaxValue;
                        default:
                            return false;
                    }
                }
                if (dataObjectViewModel is IOBitVariableViewModel)
                {
                    return intValue >= 0 && intValue <= 1;
                }
                if (dataObjectViewModel is IOVariableViewModel)
                {
                    return intValue >= Int16.MinValue && intValue <= Int16.MaxValue;
                }
            }
            return false;
        }

        /// <summary>
        /// Boolean constant operand for the function value, the bit counterpart of the text-based
        /// FunctionValue.
        /// </summary>
        public bool FunctionBitValue
        {
            get
            {
                ParameterSelectorProperty fXVal = FunctionValueProperty;
                // Any operand that is not a BitValueViewModel reads as false.
                if (fXVal != null && fXVal.DataObject != null && fXVal.DataObject is BitValueViewModel)
                {
                    _functionBitValue = (fXVal.DataObject as BitValueViewModel).Bit;
                }
                else
                {
                    _functionBitValue = false;
                }
                return _functionBitValue;
            }

            set
            {
                _functionBitValue = value;
                ParameterSelectorProperty fXVal = FunctionValueProperty;

                if (fXVal != null)
                {
                    // Setting always replaces the operand with a new bit object, even when the
                    // value is unchanged, then attaches and notifies as FunctionValue does; with
                    // no value property nothing happens at all, not even the dirty flag.
                    fXVal.SetDataObject(new BitValueViewModel() { Bit = value });
                    fXVal.DataObject.SetCleanValidatorOwner(SelectedPage, this, EventSelectorProperty.GetApplicationOwnerTypeFromEventType(CurrentEvent.Event));

                    OnPropertyChanged(new PropertyChangedEventArgs("FunctionBitValue"));
                    CurrentEvent_PropertyChanged(null, null);

                    _kpApplication.ForceDirtyIfNeeded();
                }
            }
        }

        /// <summary>
        /// The minimum operand is the fourth entry of a function action. It is null when there is
        /// no current event, the action is not a FunctionViewModel, or the action has fewer than
        /// four entries.
        /// </summary>
        public ParameterSelectorProperty FunctionMinProperty
        {
            get
            {
                return (CurrentEvent != null && CurrentEvent.Action != null && CurrentEvent.Action is FunctionViewModel && CurrentEvent.Action.Count >= 4) ?
                     CurrentEvent.Action[3] as ParameterSelectorProperty : null;
            }
        }

        /// <summary>
        /// The maximum operand is the fifth entry, with the same null rules and a need for at least
        /// five entries.
        /// </summary>
        public ParameterSelectorProperty FunctionMaxProperty
        {
            get
            {
                return (CurrentEvent != null && CurrentEvent.Action != null && CurrentEvent.Action is FunctionViewModel && CurrentEvent.Action.Count >= 5) ?
                    CurrentEvent.Action[4] as ParameterSelectorProperty : null;
            }
        }

        public string FunctionMin
        {
            get
            {
                // The cached text is refreshed from the operand only while it is empty, so a
                // rejected entry survives re-reads instead of being overwritten by the stored
                // operand's text.
                if (string.IsNullOrEmpty(_functionMin) && FunctionMinProperty != null && FunctionMinProperty.DataObject != null)
                {
                    _functionMin = FunctionMinProperty.DataObject.DisplayedText;
                }
                // first time
                return (string.IsNullOrEmpty(_functionMin)) ? string.Empty : _functionMin;      
            }

            set
            {
                // Min is validated together with the last max text, because two bounds that are
                // each valid still fail as a pair when min is not below max.
                SetFunctionMinMax(value, _functionMax);            
                // Both operands are attached again because SetFunctionMinMax may have replaced
                // either of them.
                if (FunctionMinProperty != null && FunctionMaxProperty != null)
                {
                    FunctionMinProperty.DataObject.SetCleanValidatorOwner(SelectedPage, this, EventSelectorProperty.GetApplicationOwnerTypeFromEventType(CurrentEvent.Event));
                    FunctionMaxProperty.DataObject.SetCleanValidatorOwner(SelectedPage, this, EventSelectorProperty.GetApplicationOwnerTypeFromEventType(CurrentEvent.Event));
                }

                OnPropertyChanged(new PropertyChangedEventArgs("FunctionMin"));
                // The max box is notified later through the dispatcher at Normal priority, so its
                // binding re-reads the possibly changed max operand after this setter has
                // returned.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                                           new Action(delegate
                                                           {
                                                               RaisePropertyChanged("FunctionMax");
                                                           }));
                CurrentEvent_PropertyChanged(null, null);
            }
        }

        public string FunctionMax
        {
            get
            {
                if (string.IsNullOrEmpty(_functionMax) && FunctionMaxProperty != null && FunctionMaxProperty.DataObject != null)
                {
                    _functionMax = FunctionMaxProperty.DataObject.DisplayedText;
                }
                // first time
                return (string.IsNullOrEmpty(_functionMax)) ? string.Empty : _functionMax;      
            }

            set
            {
                // Mirror of the FunctionMin setter: it validates with the last min text and
                // notifies FunctionMin later through the dispatcher.
                SetFunctionMinMax(_functionMin, value);
                if (FunctionMinProperty != null && FunctionMaxProperty != null)
                {
                    FunctionMinProperty.DataObject.SetCleanValidatorOwner(SelectedPage, this, EventSelectorProperty.GetApplicationOwnerTypeFromEventType(CurrentEvent.Event));
                    FunctionMaxProperty.DataObject.SetCleanValidatorOwner(SelectedPage, this, EventSelectorProperty.GetApplicationOwnerTypeFromEventType(CurrentEvent.Event));
                }

                OnPropertyChanged(new PropertyChangedEventArgs("FunctionMax"));
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                           new Action(delegate
                           {
                               RaisePropertyChanged("FunctionMin");
                           }));
                CurrentEvent_PropertyChanged(null, null);
            }
        }

        /// <summary>
        /// Stores both texts and rebuilds both operands from them. When either operand slot is
        /// missing it returns at once, without storing the texts or forcing the dirty flag.
        /// </summary>
        private void SetFunctionMinMax(string min, string max)
        {
            if (FunctionMinProperty == null || FunctionMaxProperty == null)
            {
                return;
            }
            _functionMin = min;
            _functionMax = max;
            int minVal, maxVal;
            
            // Both bounds are checked against the function's variable type.
            bool minAccepted = IsValidMinMaxValue(_functionMin, FunctionVariableProperty.DataObject, out minVal);
            bool maxAccepted = IsValidMinMaxValue(_functionMax, FunctionVariableProperty.DataObject, out maxVal);

            // When both bounds parse and fit but min is not strictly below max, both get a
            // DisplayMinMaxConstraint error. Example with an MW variable: min "10" and max "5"
            // give two constraint errors, as do "5" and "5", while "5" and "10" give two word
            // values.
            if (minAccepted && maxAccepted != false && minVal >= maxVal)
            {
                FunctionMinProperty.SetDataObject(new ErrorParameterViewModel() { Value = _functionMin, ErrorKey = "DisplayMinMaxConstraint" });
                FunctionMaxProperty.SetDataObject(new ErrorParameterViewModel() { Value = _functionMax, ErrorKey = "DisplayMinMaxConstraint"});
            }
            else
            {
                // Otherwise each bound is judged on its own: min "abc" with max "10" yields a Min
                // error placeholder next to a word value of 10.
                if (minAccepted)
                {
                    FunctionMinProperty.SetDataObject(new WordValueViewModel(minVal));
                }
                else
                {
                    FunctionMinProperty.SetDataObject(new ErrorParameterViewModel() { Value = _functionMin, ParameterKey = "Min", IsRequired = true, ErrorKey = "DisplayInvalidValue"});
                }

                if (maxAccepted)
                {
                    FunctionMaxProperty.SetDataObject(new WordValueViewModel(maxVal));
                }
                else
                {
                    FunctionMaxProperty.SetDataObject(new ErrorParameterViewModel() { Value = _functionMax, ParameterKey = "Max", IsRequired = true, ErrorKey = "DisplayInvalidValue"});
                }
            }
            _kpApplication.ForceDirtyIfNeeded();            
        }
        #endregion

        #region privates methods

        #region page properties management

        /// <summary>
        /// Handles a page rename: navigation targets are rewritten first, then the home page
        /// setting is updated with the old and new names.
        /// </summary>
        private void OnPageNameChanged(PageRenamedEventArgs e)
        {
            ChangeDestination(e.OldName, e.NewName);
            UpdateHomePage(DisplayInternalOperation.PageRenamed, new object[] { e.OldName, e.NewName });
        }

        /// <summary>
        /// In case of rename page, Find all event Action and if set to the renamed page then change the page name
        /// </summary>
        private void ChangeDestination(string oldName, string newName)
        {
            // Only pages owned by Display are scanned. Each page is saved to its model at most
            // once, after all its events and menu items have been checked, and only if something
            // on it changed.
            if (_pages != null)
            {
                bool needSave = false;
                for (int ipage = 0; ipage < _pages.Count; ipage++)
                {
                    if ((_pages[ipage].ApplicationOwner == ApplicationOwnerType.Display))
                    {
                        // parse all events actions
                        if (_pages[ipage].Events != null)
                        {
                            for (int iEvent = 0; iEvent < _pages[ipage].Events.Count; iEvent++)
                            {
                                // Destinations are compared ordinally, so a target that differs
                                // from the old name only in letter case is left as it is.
                                if (_pages[ipage].Events[iEvent].Action != null && _pages[ipage].Events[iEvent].Action.TypeAction == ActionType.Navigation)
                                {
                                    NavigationViewModel navAction = _pages[ipage].Events[iEvent].Action as NavigationViewModel;
                                    if (navAction != null && string.CompareOrdinal(navAction.Destination, oldName) == 0)
                                    {
                                        navAction.Destination = newName;
                                        needSave = true;
                                    }
                                }
                            }
                        }
                        // parse all elements bound to the Display
                        if (_pages[ipage] is MenuTemplate)
                        {
                            // On menu pages the items are read from the first scroll panel only;
                            // items in any other scroll panel are not touched.
                            ScrollPanelViewModel sp = _pages[ipage].Elements.FirstOrDefault(el => el is ScrollPanelViewModel) as ScrollPanelViewModel;
                            if (sp != null)
                            {
                                IEnumerable<MenuItemTemplate> menus = sp.Objects.OfType<MenuItemTemplate>();

                                foreach (var menuItem in menus.Where(m => m.Destination == oldName))
                                {
                                    menuItem.Destination = newName;
                                    needSave = true;
                                }
                            }
                        }
                    }
                    if (needSave)
                    {
                        needSave = false;
                        // needSave is reset before saving, so a change on this page does not cause
                        // later, unchanged pages to be saved too.
                        _pages[ipage].SaveToModel(null, null);
                    }
                }
            }
            // parse general events
            if (GeneralParameters.Events != null)
            {
                // General events follow the same rule as page events but are saved once for the
                // whole list.
                bool needSave = false;
                for (int iEvent = 0; iEvent < GeneralParameters.Events.Count; iEvent++)
                {
                    if (GeneralParameters.Events[iEvent].Action != null && GeneralParameters.Events[iEvent].Action.TypeAction == ActionType.Navigation)
                    {
                        NavigationViewModel navAction = GeneralParameters.Events[iEvent].Action as NavigationViewModel;
                        if (navAction != null && string.CompareOrdinal(navAction.Destination, oldName) == 0)
                        {
                            navAction.Destination = newName;
                            needSave = true;
                        }
                    }
                }
                if (needSave)
                {
                    GeneralParameters.SaveToModel();
                }
            }
        }        
        #endregion

        #endregion
    
    }
}
