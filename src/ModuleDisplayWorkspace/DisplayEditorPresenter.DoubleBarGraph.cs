/*
 * Exposes the settings of a double bar graph page as bindable presenter properties: a unit, a
 * minimum, a maximum and an editable flag for each of two bars. Each setting pairs a selector,
 * found by name in SelectedPage when it is a DoubleBarGraphTemplate and cached in a field, with a
 * string or bool accessor that reads through that selector and keeps its own cached copy. Setters
 * write back to the template's data objects, hand validator ownership to this presenter, and raise
 * change notifications under both the Dble-prefixed name and the plain name. Minimum and maximum
 * setters go through DbleCheckMin1Max1 or DbleCheckMin2Max2 and queue a notification for the
 * opposite bound on the dispatcher. Edit setters also tell the page that its events, elements and
 * properties changed.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    public partial class DisplayEditorPresenter : DisplayControllerBase<IDisplayEditorView>, IDisplayValidator, IDataErrorInfo
    {
        /// <summary>
        /// Unit text shown for the first bar, taken from the Unit1 selector's data object until a
        /// value is set here.
        /// </summary>
        public string DbleUnit1
        {
            get
            {
                // The cache is filled only while it is null or empty. Once it holds text, later
                // changes to the selector's DisplayedText are not picked up here; only the setter
                // replaces it.
                if (String.IsNullOrEmpty(_dbleUnit1) && DbleUnit1Selector != null && DbleUnit1Selector.DataObject != null)
                {
                    _dbleUnit1 = _dbleUnit1Selector.DataObject.DisplayedText;
                }
                if (!String.IsNullOrEmpty(_dbleUnit1))
                {
                    return _dbleUnit1;
                }
                // Covers a missing selector, a missing data object or empty DisplayedText. Nothing
                // non-empty was cached, so the next read tries the selector again.
                return String.Empty;
            }
            set
            {
                _dbleUnit1 = value;

                // Only custom-text content stores typed text. For any other data object type, the
                // typed value lives only in _dbleUnit1 and the selected content is left alone.
                var customDataObjectViewModel = DbleUnit1Selector.DataObject as CustomTextViewModel;
                if (customDataObjectViewModel != null)
                {
                    customDataObjectViewModel.Text = value;
                    // Assigning Text alone does not raise the displayed-text change; this call
                    // does, so anything showing the data object refreshes.
                    customDataObjectViewModel.OnDisplayedTextChanged();
                }
                // Re-registers this presenter and SelectedPage as the validator owner after the
                // edit, so validation of the unit reports to the display editor view.
                DbleUnit1Selector.DataObject.SetCleanValidatorOwner(SelectedPage, this, ApplicationOwnerType.DisplayEditorView);

                // Both names are raised because bindings may use either DbleUnit1 or Unit1 for the
                // same value.
                OnPropertyChanged(new PropertyChangedEventArgs("DbleUnit1"));
                OnPropertyChanged(new PropertyChangedEventArgs("Unit1"));
                // Asks _kpApplication, through ForceDirtyIfNeeded, whether the edit counts as a
                // pending change.
                _kpApplication.ForceDirtyIfNeeded();
            }
        }

        /// <summary>
        /// Looks up the "Unit2" property only while the cache is null. If SelectedPage is not a
        /// DoubleBarGraphTemplate, it returns null and tries again on the next read.
        /// </summary>
        public ContentSelectorProperty DbleUnit2Selector
        {
            get
            {
                if (_dbleUnit2Selector == null)
                {
                    var doubleBarGraphTemplate = SelectedPage as DoubleBarGraphTemplate;
                    if (doubleBarGraphTemplate != null)
                    {
                        // FirstOrDefault takes the first property named "Unit2". The as-cast
                        // yields null if that property is not a ContentSelectorProperty.
                        _dbleUnit2Selector = doubleBarGraphTemplate.FirstOrDefault(a => a.Name == "Unit2") as ContentSelectorProperty;
                        // Runs only when the lookup happens. The inner DbleUnit2Selector read
                        // returns the field just assigned instead of searching again.
                        DbleUnit2Selector.DataObject.SetCleanValidatorOwner(SelectedPage, this, ApplicationOwnerType.DisplayEditorView);
                    }
                }
                return _dbleUnit2Selector;
            }
        }
        /// <summary>
        /// Same read-through cache and write-back as DbleUnit1, applied to the second bar's Unit2
        /// selector.
        /// </summary>
        public string DbleUnit2
        {
            get
            {
                if (String.IsNullOrEmpty(_dbleUnit2) && DbleUnit2Selector != null && DbleUnit2Selector.DataObject != null)
                {
                    _dbleUnit2 = _dbleUnit2Selector.DataObject.DisplayedText;
                }
                if (!String.IsNullOrEmpty(_dbleUnit2))
                {
                    return _dbleUnit2;
                }
                return String.Empty;
            }
            set
            {
                _dbleUnit2 = value;

                var customDataObjectViewModel = DbleUnit2Selector.DataObject as CustomTextViewModel;
                if (customDataObjectViewModel != null)
                {
                    customDataObjectViewModel.Text = value;
                    customDataObjectViewModel.OnDisplayedTextChanged();
                }
                DbleUnit2Selector.DataObject.SetCleanValidatorOwner(SelectedPage, this, ApplicationOwnerType.DisplayEditorView);

                OnPropertyChanged(new PropertyChangedEventArgs("DbleUnit2"));
                OnPropertyChanged(new PropertyChangedEventArgs("Unit2"));
                _kpApplication.ForceDirtyIfNeeded();
            }
        }


        /// <summary>
        /// Lookup of the "Min1" property, cached once found. Unlike DbleUnit2Selector, it sets no
        /// validator owner; the DbleMin1 and DbleMax1 setters do that.
        /// </summary>
        public ContentSelectorProperty DbleMin1Selector
        {
            get
            {
                if (_dbleMin1Selector == null)
                {
                    var doubleBarGraphTemplate = SelectedPage as DoubleBarGraphTemplate;
                    if (doubleBarGraphTemplate != null)
                    {
                        _dbleMin1Selector = doubleBarGraphTemplate.FirstOrDefault(a => a.Name == "Min1") as ContentSelectorProperty;
                    }
                }
                return _dbleMin1Selector;
            }
        }
        /// <summary>
        /// Minimum of the first bar as text. Like the unit, it is read from the selector only while
        /// the cache is null or empty.
        /// </summary>
        public string DbleMin1
        {
            get
            {
                if (String.IsNullOrEmpty(_dbleMin1) && DbleMin1Selector != null && DbleMin1Selector.DataObject != null)
                {
                    _dbleMin1 = _dbleMin1Selector.DataObject.DisplayedText;
                }
                if (!String.IsNullOrEmpty(_dbleMin1))
                {
                    return _dbleMin1;
                }
                return String.Empty;
            }
            set
            {
                // The new minimum goes to DbleCheckMin1Max1 together with the cached maximum. This
                // setter never assigns _dbleMin1 itself.
                DbleCheckMin1Max1(value, _dbleMax1);
                // Both selectors are reset because a new minimum can change whether the existing
                // maximum is still acceptable, and the other way round.
                DbleMin1Selector.DataObject.SetCleanValidatorOwner(SelectedPage, this, ApplicationOwnerType.DisplayEditorView);
                DbleMax1Selector.DataObject.SetCleanValidatorOwner(SelectedPage, this, ApplicationOwnerType.DisplayEditorView);

                OnPropertyChanged(new PropertyChangedEventArgs("DbleMin1"));
                OnPropertyChanged(new PropertyChangedEventArgs("Min1"));

                // BeginInvoke queues the refresh of the opposite bound at Normal priority and
                // returns at once. The maximum is therefore re-read after this setter and the
                // current binding update have finished, not in the middle of them.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                                                                                         {
                                                                                             RaisePropertyChanged("DbleMax1");
                                                                                         }));

                // A separate queued item raises the plain Max1 name. It runs after the DbleMax1
                // item because both were queued at the same priority.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                                                                                         {
                                                                                             RaisePropertyChanged("Max1");
                                                                                         }));
            }
        }
        /// <summary>
        /// Lookup of the "Min2" property for the second bar, cached the same way as
        /// DbleMin1Selector.
        /// </summary>
        public ContentSelectorProperty DbleMin2Selector
        {
            get
            {
                if (_dbleMin2Selector == null)
                {
                    var doubleBarGraphTemplate = SelectedPage as DoubleBarGraphTemplate;
                    if (doubleBarGraphTemplate != null)
                    {
                        _dbleMin2Selector = doubleBarGraphTemplate.FirstOrDefault(a => a.Name == "Min2") as ContentSelectorProperty;
                    }
                }
                return _dbleMin2Selector;
            }
        }
        public string DbleMin2
        {
            get
            {
                if (String.IsNullOrEmpty(_dbleMin2) && DbleMin2Selector != null && DbleMin2Selector.DataObject != null)
                {
                    _dbleMin2 = _dbleMin2Selector.DataObject.DisplayedText;
                }
                if (!String.IsNullOrEmpty(_dbleMin2))
                {
                    return _dbleMin2;
                }
                return String.Empty;
            }
            set
            {
                // Second-bar counterpart of DbleMin1. The new minimum and the cached _dbleMax2 go
                // to DbleCheckMin2Max2.
                DbleCheckMin2Max2(value, _dbleMax2);
                DbleMin2Selector.DataObject.SetCleanValidatorOwner(SelectedPage, this, ApplicationOwnerType.DisplayEditorView);
                DbleMax2Selector.DataObject.SetCleanValidatorOwner(SelectedPage, this, ApplicationOwnerType.DisplayEditorView);

                OnPropertyChanged(new PropertyChangedEventArgs("DbleMin2"));
                OnPropertyChanged(new PropertyChangedEventArgs("Min2"));

                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                                                                                         {
                                                                                             RaisePropertyChanged("DbleMax2");
                                                                                         }));

                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                                                                                         {
                                                                                             RaisePropertyChanged("Max2");
                                                                                         }));
            }
        }

        /// <summary>
        /// Lookup of the "Max1" property. It stays null, and is searched again, while the page is
        /// not a double bar graph template.
        /// </summary>
        public ContentSelectorProperty DbleMax1Selector
        {
            get
            {
                if (_dbleMax1Selector == null)
                {
                    var doubleBarGraphTemplate = SelectedPage as DoubleBarGraphTemplate;
                    if (doubleBarGraphTemplate != null)
                    {
                        _dbleMax1Selector = doubleBarGraphTemplate.FirstOrDefault(a => a.Name == "Max1") as ContentSelectorProperty;
                    }
                }
                return _dbleMax1Selector;
            }
        }
        /// <summary>
        /// Maximum of the first bar as text, read through the selector with the same caching rule
        /// as DbleMin1.
        /// </summary>
        public string DbleMax1
        {
            get
            {
                if (String.IsNullOrEmpty(_dbleMax1) && DbleMax1Selector != null && DbleMax1Selector.DataObject != null)
                {
                    _dbleMax1 = _dbleMax1Selector.DataObject.DisplayedText;
                }
                if (!String.IsNullOrEmpty(_dbleMax1))
                {
                    return _dbleMax1;
                }
                return String.Empty;
            }
            set
            {
                // Passes the _dbleMin1 field rather than the DbleMin1 getter. If the minimum has
                // never been read or set, the field can still be null here.
                DbleCheckMin1Max1(_dbleMin1, value);
                DbleMin1Selector.DataObject.SetCleanValidatorOwner(SelectedPage, this, ApplicationOwnerType.DisplayEditorView);
                DbleMax1Selector.DataObject.SetCleanValidatorOwner(SelectedPage, this, ApplicationOwnerType.DisplayEditorView);

                OnPropertyChanged(new PropertyChangedEventArgs("DbleMax1"));
                OnPropertyChanged(new PropertyChangedEventArgs("Max1"));

                // Mirrors the minimum setter by queuing refreshes of DbleMin1 and Min1, so the
                // minimum's binding and validation are re-read after the new maximum is in place.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                                                                                         {
                                                                                             RaisePropertyChanged("DbleMin1");
                                                                                         }));

                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                                                                                         {
                                                                                             RaisePropertyChanged("Min1");
                                                                                         }));
            }
        }
        /// <summary>
        /// Lookup of the "Max2" property for the second bar, cached like the other selectors.
        /// </summary>
        public ContentSelectorProperty DbleMax2Selector
        {
            get
            {
                if (_dbleMax2Selector == null)
                {
                    var doubleBarGraphTemplate = SelectedPage as DoubleBarGraphTemplate;
                    if (doubleBarGraphTemplate != null)
                    {
                        _dbleMax2Selector = doubleBarGraphTemplate.FirstOrDefault(a => a.Name == "Max2") as ContentSelectorProperty;
                    }
                }
                return _dbleMax2Selector;
            }
        }
        public string DbleMax2
        {
            get
            {
                if (String.IsNullOrEmpty(_dbleMax2) && DbleMax2Selector != null && DbleMax2Selector.DataObject != null)
                {
                    _dbleMax2 = _dbleMax2Selector.DataObject.DisplayedText;
                }
                if (!String.IsNullOrEmpty(_dbleMax2))
                {
                    return _dbleMax2;
                }
                return String.Empty;
            }
            set
            {
                // Second-bar counterpart of DbleMax1. It passes the cached _dbleMin2 with the new
                // maximum to DbleCheckMin2Max2.
                DbleCheckMin2Max2(_dbleMin2, value);
                DbleMin2Selector.DataObject.SetCleanValidatorOwner(SelectedPage, this, ApplicationOwnerType.DisplayEditorView);
                DbleMax2Selector.DataObject.SetCleanValidatorOwner(SelectedPage, this, ApplicationOwnerType.DisplayEditorView);

                OnPropertyChanged(new PropertyChangedEventArgs("DbleMax2"));
                OnPropertyChanged(new PropertyChangedEventArgs("Max2"));

                // Queues the refresh of the second minimum under both names, in the same order as
                // for the first bar.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                                                                                         {
                                                                                             RaisePropertyChanged("DbleMin2");
                                                                                         }));

                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                                                                                         {
                                                                                             RaisePropertyChanged("Min2");
                                                                                         }));
            }
        }

        /// <summary>
        /// Looks up "Edit1" as a BoolProperty. Any property with that name but another type gives
        /// null.
        /// </summary>
        public BoolProperty DbleEdit1Selector
        {
            get
            {
                if (_dbleEdit1Selector == null)
                {
                    var doubleBarGraphTemplate = SelectedPage as DoubleBarGraphTemplate;
                    if (doubleBarGraphTemplate != null)
                    {
                        _dbleEdit1Selector = doubleBarGraphTemplate.FirstOrDefault(a => a.Name == "Edit1") as BoolProperty;
                    }
                }
                return _dbleEdit1Selector;
            }
        }
        /// <summary>
        /// Whether the first bar is editable. The template's BoolProperty is the source of truth
        /// when present.
        /// </summary>
        public bool DbleEdit1
        {
            get
            {
                // Unlike the string properties, this getter re-reads Value on every access.
                // _dbleEdit1 is only returned unchanged when no selector was found, in which case
                // it is false unless set earlier.
                if (DbleEdit1Selector != null)
                {
                    _dbleEdit1 = DbleEdit1Selector.Value;
                }
                return _dbleEdit1;
            }
            set
            {
                _dbleEdit1 = value;
                // Writes straight to the template property, so the next read of DbleEdit1 returns
                // this value from the selector.
                DbleEdit1Selector.Value = value;

                OnPropertyChanged(new PropertyChangedEventArgs("DbleEdit1"));
                OnPropertyChanged(new PropertyChangedEventArgs("Edit1"));
                // The flag can affect the page's events and elements as well as its properties, so
                // all three page notifications are raised, each with null sender and arguments.
                SelectedPage.EventsChanged(null, null);
                SelectedPage.ElementsChanged(null, null);
                SelectedPage.PropertyChanged();
            }
        }

        /// <summary>
        /// Looks up "Edit2" for the second bar, cached like DbleEdit1Selector.
        /// </summary>
        public BoolProperty DbleEdit2Selector
        {
            get
            {
                if (_dbleEdit2Selector == null)
                {
                    var doubleBarGraphTemplate = SelectedPage as DoubleBarGraphTemplate;
                    if (doubleBarGraphTemplate != null)
                    {
                        _dbleEdit2Selector = doubleBarGraphTemplate.FirstOrDefault(a => a.Name == "Edit2") as BoolProperty;
                    }
                }
                return _dbleEdit2Selector;
            }
        }
        /// <summary>
        /// Second-bar counterpart of DbleEdit1. It reads Value on every access and falls back to
        /// _dbleEdit2 when no selector is found.
        /// </summary>
        public bool DbleEdit2
        {
            get
            {
                if (DbleEdit2Selector != null)
                {
                    _dbleEdit2 = DbleEdit2Selector.Value;
                }
                return _dbleEdit2;
            }
            set
            {
                _dbleEdit2 = value;
                DbleEdit2Selector.Value = value;

                OnPropertyChanged(new PropertyChangedEventArgs("DbleEdit2"));
                OnPropertyChanged(new PropertyChangedEventArgs("Edit2"));
                // Same page-wide notifications as DbleEdit1, in the same order: events, then
                // elements, then properties.
                SelectedPage.EventsChanged(null, null);
                SelectedPage.ElementsChanged(null, null);
                SelectedPage.PropertyChanged();
            }
        }
    }
}
