/*
 * Reports validation errors to WPF bindings through IDataErrorInfo and writes the edited page back
 * to the model. The indexer maps each bound property name to the property or selector object
 * behind it and returns the message DisplayValidatorManager finds for that object. Saving sends an
 * alarm page's alarms into the application's alarm bit list, lets any other page save itself, and
 * then raises a list-changed notification. The remaining helpers derive names and indexes for new
 * pages from _pages and choose which pages can be edited at a given management level.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    public partial class DisplayEditorPresenter : DisplayControllerBase<IDisplayEditorView>, IDisplayValidator, IDataErrorInfo
    {
        /// <summary>
        /// WPF calls this indexer with the name of a bound property and treats an empty string as
        /// no error, so any name without a case here never shows an error.
        /// </summary>
        public string this[string name]
        {
            get
            {
                var result = string.Empty;

                switch (name)
                {
                    #region Variable
                    // The value a binding shows is not what gets validated: each case passes the
                    // property or selector object that backs it, so the message belongs to that
                    // object.
                    case nameof(this.VariableMonitoredUnit):
                        result = DisplayValidatorManager.FindDataObjectMessageLevelError(this.VariableMonitoredUnitProperty);
                        break;
                    case nameof(this.VariableMonitoredValue):
                        result = DisplayValidatorManager.FindDataObjectMessageLevelError(this.VariableMonitoredProperty);
                        break;
                    case nameof(this.VariableMonitoredMin):
                        result = DisplayValidatorManager.FindDataObjectMessageLevelError(this.VariableMonitoredMinProperty);
                        break;
                    case nameof(this.VariableMonitoredMax):
                        result = DisplayValidatorManager.FindDataObjectMessageLevelError(this.VariableMonitoredMaxProperty);
                        break;
                    #endregion

                    #region Double
                    case nameof(this.DbleValue1):
                        result = DisplayValidatorManager.FindDataObjectMessageLevelError(this.DbleValue1Selector);
                        break;
                    case nameof(this.DbleValue2):
                        result = DisplayValidatorManager.FindDataObjectMessageLevelError(this.DbleValue2Selector);
                        break;
                    case nameof(this.DbleMin1):
                        result = DisplayValidatorManager.FindDataObjectMessageLevelError(this.DbleMin1Selector);
                        break;
                    case nameof(this.DbleMin2):
                        result = DisplayValidatorManager.FindDataObjectMessageLevelError(this.DbleMin2Selector);
                        break;
                    case nameof(this.DbleMax1):
                        result = DisplayValidatorManager.FindDataObjectMessageLevelError(this.DbleMax1Selector);
                        break;
                    case nameof(this.DbleMax2):
                        result = DisplayValidatorManager.FindDataObjectMessageLevelError(this.DbleMax2Selector);
                        break;
                    case nameof(this.DbleUnit1):
                        result = DisplayValidatorManager.FindDataObjectMessageLevelError(this.DbleUnit1Selector);
                        break;
                    case nameof(this.DbleUnit2):
                        result = DisplayValidatorManager.FindDataObjectMessageLevelError(this.DbleUnit2Selector);
                        break;
                    #endregion

                    #region Function
                    case nameof(this.FunctionVariableValue):
                        result = DisplayValidatorManager.FindDataObjectMessageLevelError(this.FunctionVariableProperty);
                        break;
                    case nameof(this.FunctionValue):
                        result = DisplayValidatorManager.FindDataObjectMessageLevelError(this.FunctionValueProperty);
                        break;
                    case nameof(this.FunctionMin):
                        result = DisplayValidatorManager.FindDataObjectMessageLevelError(this.FunctionMinProperty);
                        break;
                    case nameof(this.FunctionMax):
                        result = DisplayValidatorManager.FindDataObjectMessageLevelError(this.FunctionMaxProperty);
                        break;
                    #endregion

                    #region Title
                    // When no page is selected, or the selected page has no title property, the
                    // title reports no error.
                    case nameof(this.Title):
                        if (this.SelectedPage != null && this.SelectedPage.TitleProperty != null)
                        {
                            result = DisplayValidatorManager.FindMessageLevelError(this.SelectedPage.TitleProperty);
                        }
                        break;
                    #endregion

                    #region Help Text
                    // Only the selected page is checked for null here; its help text property goes
                    // to the validator as it is.
                    case nameof(this.HelpText):
                        if (this.SelectedPage != null)
                        {
                            result = DisplayValidatorManager.FindMessageLevelError(this.SelectedPage.HelpTextProperty);
                        }
                        break;
                    #endregion

                    #region Password
                    // The password error is looked up for the presenter itself rather than for a
                    // page or property object.
                    case nameof(this.Password):
                        result = DisplayValidatorManager.FindMessageLevelError(this);
                        break;
                    #endregion
                }
                return result;
            }
        }

        /// <summary>
        /// An empty string means the presenter never reports an object-level error, only errors for
        /// single properties.
        /// </summary>
        public string Error => string.Empty;

        #region Save SelectedPage to Model

        /// <summary>
        /// Saves the selected page to model.
        /// </summary>
        public void SelectedPageSaveToModel()
        {
            // With no page selected nothing is saved and no notification is raised.
            if (this.SelectedPage == null)
            {
                return;
            }

            // Alarm pages are saved through the application's alarm bit list instead of the page's
            // own SaveToModel, and that path raises its own notification before returning.
            var alarmVisuPage = this.SelectedPage as AlarmVizuPage;
            if (alarmVisuPage != null)
            {
                AlarmsSaveToModel();
                return;
            }

            this.SelectedPage.SaveToModel(null, null);

            OnViewModelListChanged();
        }

        private void AlarmsSaveToModel()
        {
            if (this._kpApplication != null)
            {
                // Clearing and then adding every alarm replaces the whole list, so alarms removed
                // in the page also leave the model, and the order follows GetAlarmModel. When
                // there is no application, nothing changes and no notification is raised.
                this._kpApplication.AlarmBits.Clear();

                foreach (var alarm in _alarmVisuPage.GetAlarmModel())
                {
                    this._kpApplication.AlarmBits.Add(alarm);
                }

                OnViewModelListChanged();
            }
        }

        /// <summary>
        /// Gets the current page index.
        /// </summary>
        /// <value>
        /// The current page index.
        /// </value>
        public int CurrentPageIndex
        {
            get
            {
                if (this.SelectedPage != null)
                {
                    // The index is the page's Id, and -1 means no page is selected.
                    return this.SelectedPage.Id;
                }
                return -1;
            }
        }

        /// <summary>
        /// Creates a unique operating page default name.
        /// </summary>
        private string CreateUniqueOperatingPageDefaultName()
        {
            // Only operating pages named exactly "PG-" plus four digits count. Substring(3) drops
            // "PG-" to get the number, and names of other page types are ignored.
            var defaultPageNameRegex = new Regex("^(PG\\-[0-9]{4})$");
            var usedIndexes = from item in _pages
                              where item.ApplicationOwner == ApplicationOwnerType.OperatingDisplayPage
                                       && defaultPageNameRegex.IsMatch(item.PageName)
                              select Convert.ToInt32(item.PageName.Substring(3), CultureInfo.InvariantCulture);

            // Range(0, 9999) covers 0 to 9998. The cast to int? makes FirstOrDefault return null
            // instead of 0 when every index is used. For example, with PG-0000, PG-0001 and
            // PG-0003 used, the first free index is 2.
            var availableIndex = Enumerable.Range(0, 9999).Except(usedIndexes).Cast<int?>().FirstOrDefault();

            if (availableIndex == null)
            {
                throw new OverflowException("The maximum number of pages is reached");
            }

            // D4 pads the index to four digits, so index 2 becomes "PG-0002", which the pattern
            // above will count as used next time.
            return string.Format("PG-{0:D4}", availableIndex);
        }

        /// <summary>
        /// Computes the index of the new page.
        /// </summary>
        /// <param name="pageType">Type of the page.</param>
        private int ComputeNewPageIndex(ApplicationOwnerType pageType)
        {
            switch (pageType)
            {
                case ApplicationOwnerType.SetupApp:
                    // Setup pages are numbered one after another from SetupAppFirstPageIndex. With
                    // two setup pages already present, the new one gets SetupAppFirstPageIndex +
                    // 2.
                    return SetupAppFirstPageIndex + _pages.Count(item => item.ApplicationOwner == pageType);
                // The range 0 to _pages.Count holds one more number than there are pages, so a
                // free id always exists and First cannot throw. For example, with operating ids 0,
                // 1 and 3, the result is 2.
                case ApplicationOwnerType.OperatingDisplayPage:
                    // the lowest number no page has: the count from level 16, where a removal renumbers the later pages
                    return Enumerable.Range(0, _pages.Count + 1).First(id => !_pages.Any(item => item.ApplicationOwner == pageType && item.Id == id));
                // Any owner type other than setup and operating pages has no numbering rule and
                // throws.
                default:
                    throw new InvalidOperationException(String.Format("Cannot get the current number of pages for the specified {0}", pageType));
            }
        }

        /// <summary>
        /// Computes the editable page with functional level.
        /// </summary>
        /// <param name="functionalLevel">The functional level.</param>
        private IEnumerable<DisplayPage> ComputePageListWithFunctionalLevel(ManagementLevel functionalLevel)
        {
            // Below ProPlusOEM only operating pages are editable. At ProPlusOEM or above, the page
            // named SetupAppPage.SetupAppPageName is added too. The Where is lazy, so it reads
            // _pages only when the result is enumerated.
            return functionalLevel < ManagementLevel.ProPlusOEM
                ? _pages.Where((dp) => dp.ApplicationOwner == ApplicationOwnerType.OperatingDisplayPage)
                : _pages.Where((dp) => (dp.ApplicationOwner == ApplicationOwnerType.OperatingDisplayPage)
                    || (dp.PageName == SetupAppPage.SetupAppPageName));
        }
        #endregion
    }
}
