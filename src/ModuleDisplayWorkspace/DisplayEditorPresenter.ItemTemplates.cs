/*
 * Inserts items into menu and control-table pages, deletes the selected items of the current page,
 * finds or creates the event whose action the editor is bound to, and edits the monitored variable
 * and its unit on gauge-style pages. The insert methods take a positional object array, check its
 * shape and the type of SelectedPage, then hand the values to the template at SelectedIndex.
 * Deletion picks a path from the page's TemplateId, saves the page back to the model and then
 * selects the first remaining item. CurrentEvent keeps one PropertyChanged handler attached, so
 * any edit to that event is persisted through the page or the general parameters. The variable and
 * unit setters validate or store their text in property selectors and mark the application dirty.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    public partial class DisplayEditorPresenter : DisplayControllerBase<IDisplayEditorView>, IDisplayValidator, IDataErrorInfo
    {
        #region MenuItemTemplate

        /// <summary>
        /// Returns false and changes nothing unless the array holds exactly two strings (title,
        /// graphic) and the page is a MenuTemplate. The graphic string is matched against either
        /// element of each AvailableDestinations entry, and the matching entry's Item2 text is what
        /// gets stored. For example, if the second element equals some entry's Item1, the graphic
        /// becomes that entry's Item2. With no match, an empty graphic is inserted instead of
        /// rejecting the call.
        /// </summary>
        private bool InsertMenuItemTemplate(object[] objectParam)
        {
            const int indexForTitle = 0;
            const int indexForGraphic = 1;
            if (objectParam.Length == 2 && objectParam[indexForTitle] is string && objectParam[indexForGraphic] is string  && SelectedPage is MenuTemplate
                )
            {
                var title = objectParam[indexForTitle] as string;
                var item = NavigationViewModel.AvailableDestinations.FirstOrDefault(t => (string)t.Item2 == objectParam[indexForGraphic] as string || (string)t.Item1 == objectParam[indexForGraphic] as string);
                var graphic = item != null ? item.Item2.ToString() : string.Empty;
                var template = SelectedPage as MenuTemplate;
                template.InsertMenuItemTemplate(SelectedIndex, title, graphic, IsLabel);
                return true;
            }
            return false;
        }

        #endregion

        #region CtrlTableTemplate
        /// <summary>
        /// Needs at least three strings (title, graphic, variable) and a CtrlTableTemplate page;
        /// any elements past the third are ignored. Unlike the menu insert, the graphic is passed
        /// through as given, without a lookup.
        /// </summary>
        private bool InsertCtrlTableItemTemplate(object[] objectParam)
        {
            const int indexForTitle = 0;
            const int indexForGraphic = 1;
            const int indexForVariable = 2;

            if (objectParam.Length >= 3 && objectParam[indexForTitle] is string && objectParam[indexForGraphic] is string && objectParam[indexForVariable] is string && SelectedPage is CtrlTableTemplate)
            {
                var title = objectParam[indexForTitle] as string;
                var graphic = objectParam[indexForGraphic] as string;
                var variable = objectParam[indexForVariable] as string;
                var template = SelectedPage as CtrlTableTemplate;
                template.InsertCtrlTableItem(SelectedIndex, title, graphic, variable, IsLabel);
                return true;
            }
            return false;
        }
        #endregion

        #region CtrlTableMonoTemplate
        /// <summary>
        /// Same argument contract as the control-table insert, but it only proceeds when the
        /// selected page is a CtrlTableTemplateMono.
        /// </summary>
        private bool InsertCtrlTableMonoItemTemplate(object[] objectParam)
        {
            const int indexForTitle = 0;
            const int indexForGraphic = 1;
            const int indexForVariable = 2;

            if (objectParam.Length >= 3 && objectParam[indexForTitle] is string && objectParam[indexForGraphic] is string && objectParam[indexForVariable] is string && SelectedPage is CtrlTableTemplateMono)
            {
                var title = objectParam[indexForTitle] as string;
                var graphic = objectParam[indexForGraphic] as string;
                var variable = objectParam[indexForVariable] as string;
                var template = SelectedPage as CtrlTableTemplateMono;
                template.InsertCtrlTableMonoItem(SelectedIndex, title, graphic, variable, IsLabel);
                return true;
            }
            return false;
        }
        #endregion

        #region Command
        public ICommand RemoveObjectFromItemsPropertyCommand
        {
            // The command is created on the first read and cached, so every binding shares one
            // instance.
            get { return _removeObjectFromItemsPropertyCommand ?? (_removeObjectFromItemsPropertyCommand = new RelayCommand(DeleteSelectedItemExecute, DeleteSelectedItemCanExecute)); }
        }

        public bool DeleteSelectedItemCanExecute(object parameter)
        {
            // Deleting is disabled while the application is locked or connected, and when nothing
            // is selected.
            return !IsLockedOrConnected && SelectedItem != null;
        }

        private void DeleteSelectedItemExecute(object parameter)
        {
            // Menu, monitor and control-table pages delete every matching item in SelectedItems.
            // Any other template removes only SelectedItem from the scroll panel.
            switch (SelectedPage.TemplateId)
            {
                case TemplateType.Menu:
                    DeleteMenuItems();
                    break;
                case TemplateType.Monitor:
                    DeleteMonitorItems();
                    break;
                case TemplateType.CtrlTable:
                    DeleteCtrlTableItems();
                    break;
                default:
                    CurrentScrollPanelViewModel.RemoveScrollPanelObject(SelectedItem);
                    SelectedPageSaveToModel();
                    break;
            }

            // After a delete the first remaining item becomes selected. If the page is now empty,
            // SelectedItem keeps its old value.
            if (ItemsProperty.Count > 0)
            {
                SelectedItem = ItemsProperty[0];
                RaisePropertyChanged("SelectedItem");
            }
        }

        private void DeleteMenuItems()
        {
            // A null selection is a no-op. Entries that are not MenuItemTemplate are skipped. The
            // page is saved whenever the selection is non-empty, even if no entry matched.
            if (SelectedItems == null)
                return;

            if (SelectedPage is MenuTemplate)
            {
                var ctrl = SelectedPage as MenuTemplate;
                if (SelectedItems.Count > 0)
                {
                    foreach (var item in SelectedItems)
                    {
                        if (item is MenuItemTemplate)
                        {
                            var toDelete = item as MenuItemTemplate;
                            ctrl.DeleteItem(toDelete);
                        }
                    }
                    SelectedPageSaveToModel();
                }
            }
        }

        private void DeleteMonitorItems()
        {
            // Follows the same pattern as the menu delete, keeping only MonitorItemTemplate
            // entries and saving only for a non-empty selection.
            if (SelectedItems == null)
                return;

            if (SelectedPage is MonitorTemplate)
            {
                var ctrl = SelectedPage as MonitorTemplate;
                if (SelectedItems.Count > 0)
                {
                    foreach (var item in SelectedItems)
                    {
                        if (item is MonitorTemplate.MonitorItemTemplate)
                        {
                            var toDelete = item as MonitorTemplate.MonitorItemTemplate;
                            ctrl.DeleteItem(toDelete);
                        }
                    }
                    SelectedPageSaveToModel();
                }
            }
        }

        private void DeleteCtrlTableItems()
        {
            // Follows the same pattern for CtrlTableItemTemplate entries; it runs only when the
            // page is a CtrlTableTemplate.
            if (SelectedItems == null)
                return;

            if (SelectedPage is CtrlTableTemplate)
            {
                var ctrl = SelectedPage as CtrlTableTemplate;
                if (SelectedItems.Count > 0)
                {
                    foreach (var item in SelectedItems)
                    {
                        if (item is CtrlTableTemplate.CtrlTableItemTemplate)
                        {
                            var toDelete = item as CtrlTableTemplate.CtrlTableItemTemplate;
                            ctrl.DeleteItem(toDelete);
                        }
                    }
                    SelectedPageSaveToModel();
                }
            }
        }
        #endregion

        #region Action Menu Event
        /// <summary>
        /// Find event with EventType evt otherwise Create It
        /// </summary>
        public void GetCurrentEvent(EventType evt)
        {
            // The event list comes from the selected page or, when no page is selected, from
            // GeneralParameters. Both are cast to DisplayGraphicsBaseWithEventsViewModel, so they
            // must derive from it.
            if (SelectedPage != null)
            {
                CurrentEvent =
                   ((DisplayGraphicsBaseWithEventsViewModel)SelectedPage).Events.Where(e => e.Event == evt).
                       ToList().FirstOrDefault();
                // A missing event is created with action NONE and appended to the list. Repeated
                // calls with the same EventType therefore return the same instance instead of
                // creating duplicates. Only page events get their Page and validator owner set
                // here.
                if (CurrentEvent == null)
                {
                    CurrentEvent = new EventSelectorProperty(new KP_Action() { Event = evt }, true) { Page = SelectedPage };
                    CurrentEvent.ActionSelector.TypeAction = ActionType.NONE;
                    CurrentEvent.ActionSelector.SetValidatorOwner(SelectedPage, CurrentEvent);
                    ((DisplayGraphicsBaseWithEventsViewModel)SelectedPage).Events.Add(CurrentEvent);
                }

            }
            else
            {
                CurrentEvent =
               ((DisplayGraphicsBaseWithEventsViewModel)GeneralParameters).Events.Where(e => e.Event == evt).
                   ToList().FirstOrDefault();
                if (CurrentEvent == null)
                {
                    CurrentEvent = new EventSelectorProperty(new KP_Action() { Event = evt }, true);
                    CurrentEvent.ActionSelector.TypeAction = ActionType.NONE;
                    ((DisplayGraphicsBaseWithEventsViewModel)GeneralParameters).Events.Add(CurrentEvent);
                }
            }
            // The CurrentEvent setter has already raised this notification; it is raised again
            // after the list may have grown.
            RaisePropertyChanged("CurrentEvent");

        }

        /// <summary>
        /// Any property change on the current event is persisted. Page events go through
        /// EventsChanged, and events without a page are written by saving GeneralParameters.
        /// </summary>
        private void CurrentEvent_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (SelectedPage != null)
                SelectedPage.EventsChanged(null, null);
            else
                GeneralParameters.SaveToModel();
        }
        #endregion

        #region Properties
        /// <summary>
        /// TypeAction must be bind on the current event
        /// </summary>
        public EventSelectorProperty CurrentEvent
        {
            get { return _currentEvent; }
            // The handler is detached from the previous event before the new one is attached. This
            // way only the current event triggers saves, and a replaced event cannot keep writing
            // to the model. Switching events also clears the cached function variable text.
            set
            {
                // On Detache Event
                if (_currentEvent != null)
                    _currentEvent.PropertyChanged -= CurrentEvent_PropertyChanged;
                _currentEvent = value;
                _functionVariableValue = string.Empty;

                // On Attache l'event
                if (_currentEvent != null)
                    _currentEvent.PropertyChanged += CurrentEvent_PropertyChanged;

                RaisePropertyChanged("CurrentEvent");
            }
        }

        /// <summary>
        /// NavigationViewModel.TypeAction must be bind on this property.
        /// </summary>
        public ActionType TypeAction
        {
            get
            {
                // Reports NONE while there is no current event or action selector, so the binding
                // always has a value.
                if (CurrentEvent != null && CurrentEvent.ActionSelector != null)
                    return CurrentEvent.ActionSelector.TypeAction;
                return ActionType.NONE;
            }
            set
            {
                // Cached function inputs are cleared before the action type changes, so values
                // typed for the previous action type are not shown for the new one. The validator
                // owner is then reset, with the owner type derived from the event's EventType.
                ClearFunctionUi();

                if (CurrentEvent != null && CurrentEvent.ActionSelector != null)
                {
                    CurrentEvent.ActionSelector.TypeAction = value;
                    CurrentEvent.ActionSelector.SetCleanValidatorOwner(SelectedPage, this, EventSelectorProperty.GetApplicationOwnerTypeFromEventType(CurrentEvent.Event));
                }
                // The dirty check runs even when there is no current event to update.
                _kpApplication.ForceDirtyIfNeeded();
                RaisePropertyChanged("TypeAction");
            }
        }

        private void ClearFunctionUi()
        {
            _functionValue = string.Empty;
            _functionBitValue = false;
            _functionVariableValue = string.Empty;
            _functionMin = string.Empty;
            _functionMax = string.Empty;
        }
        #endregion

        #region VariableMonitored
        #region Properties

        public string VariableMonitoredValueTooltip
        {
            get
            {
                // Vu-meter and bar-graph pages both list the same accepted address forms; other
                // pages get no tooltip.
                if (SelectedPage is VuMeterTemplate)
                {
                    return "%IWx.y, %QWx.y, %MWx, %MDx, %SWx";
                }
                if (SelectedPage is BarGraphTemplate)
                {
                    return "%IWx.y, %QWx.y, %MWx, %MDx, %SWx";
                }
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Must interact with VariableMonitoredProperty.Value ONLY to the DataObservable property of PropertySelector
        /// </summary>
        public string VariableMonitoredValue
        {
            get
            {
                // The cached text is filled from the data object's DisplayedText only while the
                // cache is empty. Once it holds text, later changes to the data object are not
                // read again through this getter.
                if (string.IsNullOrEmpty(_variableMonitoredValue) && VariableMonitoredProperty != null && VariableMonitoredProperty.DataObject != null)
                {
                    _variableMonitoredValue = _variableMonitoredProperty.DataObject.DisplayedText;
                }
                if (!string.IsNullOrEmpty(_variableMonitoredValue))
                {
                    return _variableMonitoredValue;
                }
                return string.Empty;
            }
            set
            {
                // Input is upper-cased before validation and caching, so lower-case addresses are
                // accepted and shown in upper case.
                _variableMonitoredValue = value.ToUpperInvariant();
                if (VariableMonitoredProperty != null)
                {
                    // Bits, words, double words and memory words are accepted on every page; only
                    // vu-meter pages also accept HMI constants.
                    var allowedTypes = DisplayVariableTypeAllowedEnum.Bits |
                                       DisplayVariableTypeAllowedEnum.Words |
                                       DisplayVariableTypeAllowedEnum.DoubleWord |
                                       DisplayVariableTypeAllowedEnum.MemoryWord;
                    if (SelectedPage is VuMeterTemplate)
                    {
                        allowedTypes = allowedTypes | DisplayVariableTypeAllowedEnum.HMIConstant;
                    }

                    if (DisplayValidationHelper.IsValidVariableType(_variableMonitoredValue, allowedTypes))
                    {
                        // The memory size is captured before the new value is applied and compared
                        // afterwards. Only a size change reapplies the cached min and max and
                        // resets their validators. This could happen, for instance, when a word
                        // address is replaced by a double-word one, if GetMemorySize reports
                        // different sizes for them. The two notifications are queued on the
                        // dispatcher, so they run after the current update, at Loaded and Normal
                        // priority.
                        DisplayValidationHelper.MemorySize memorySize = DisplayValidationHelper.GetMemorySize(VariableMonitoredProperty.DataObject);
                        DisplayValidationHelper.SetVariableValueComplex(_variableMonitoredValue, VariableMonitoredProperty, "DisplayInvalidValue", false);
                        if (memorySize != DisplayValidationHelper.GetMemorySize(VariableMonitoredProperty.DataObject))
                        {
                            SetMinMax(_variableMonitoredMin, _variableMonitoredMax);
                            VariableMonitoredMinProperty.DataObject.SetCleanValidatorOwner(SelectedPage, this);
                            VariableMonitoredMaxProperty.DataObject.SetCleanValidatorOwner(SelectedPage, this);
                            Application.Current.Dispatcher.BeginInvoke(
                                DispatcherPriority.Loaded, (Action)(() => RaisePropertyChanged("VariableMonitoredMin")));
                            Application.Current.Dispatcher.BeginInvoke(
                                DispatcherPriority.Normal, (Action)(() => RaisePropertyChanged("VariableMonitoredMax")));
                        }
                    }
                    else
                        VariableMonitoredProperty.SetDataObject(new ErrorParameterViewModel { Value = _variableMonitoredValue, ParameterKey = "Variable", IsRequired = true, ErrorKey = "DisplayInvalidValue" });

                    // The validator owner is reset for both valid and invalid data objects.
                    // GraphValue is notified too, because it depends on the monitored variable.
                    VariableMonitoredProperty.DataObject.SetCleanValidatorOwner(SelectedPage, this);
                    base.OnPropertyChanged(new PropertyChangedEventArgs("VariableMonitoredValue"));
                    base.OnPropertyChanged(new PropertyChangedEventArgs("GraphValue"));
                }
                // The application is marked dirty even when there is no variable property to
                // update.
                _kpApplication.ForceDirtyIfNeeded();
            }
        }

        public string VariableMonitoredUnit
        {
            get
            {
                // Uses the same lazy caching as VariableMonitoredValue: DisplayedText is read only
                // while the cached unit is empty.
                if (string.IsNullOrEmpty(_variableMonitoredUnit) && VariableMonitoredUnitProperty != null && VariableMonitoredUnitProperty.DataObject != null)
                {
                    _variableMonitoredUnit = _variableMonitoredUnitProperty.DataObject.DisplayedText;
                }
                if (!string.IsNullOrEmpty(_variableMonitoredUnit))
                {
                    return _variableMonitoredUnit;
                }
                return string.Empty;

            }
            set
            {
                _variableMonitoredUnit = value;
                // Unlike the getter, this setter needs VariableMonitoredUnitProperty and its
                // DataObject to be non-null. Only a CustomTextViewModel receives the new text and
                // a displayed-text refresh; any other data object keeps its content, while the
                // cache still changes.
                var customText = VariableMonitoredUnitProperty.DataObject as CustomTextViewModel;
                if (customText != null)
                {
                    customText.Text = value;
                    customText.OnDisplayedTextChanged();
                }
                VariableMonitoredUnitProperty.DataObject.SetCleanValidatorOwner(SelectedPage, this);
                base.OnPropertyChanged(new PropertyChangedEventArgs("VariableMonitoredUnit"));
                // Unit is raised as well, so views bound to it refresh along with the editor
                // field.
                base.OnPropertyChanged(new PropertyChangedEventArgs("Unit"));
                _kpApplication.ForceDirtyIfNeeded();
            }
        }
        #endregion
        #endregion
    }
}
