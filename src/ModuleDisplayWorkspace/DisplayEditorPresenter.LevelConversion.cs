/*
 * Adapts the open display application when the management level changes, and holds the presenter's
 * multilingual settings, language renaming, translation import and export, and its role as a
 * display validator. ConvertDisplayApplication compares the old and new levels against the M4064
 * and M16384 thresholds. Rising past them moves the home page off the HomePage setup name,
 * renumbers operating pages, unprotects the home page and rewrites alarm buttons. Falling below
 * them moves the home page to a machine page, removes pages of two template types and rewrites the
 * same buttons. Edited pages are written back with SaveToModel, and after a threshold block the
 * validator manager revalidates everything. Messages added through AddError collect in
 * _presenterMessages, which Messages exposes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Microsoft.Practices.Prism.Events;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;

using DisplayResources = JaldeMex.Automation.SoMachineBasic.Business.Resources.Display;
using ManagementLevel = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using Template = JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    public partial class DisplayEditorPresenter : DisplayControllerBase<IDisplayEditorView>, IDisplayValidator, IDataErrorInfo
    {
        #region private methods

        /// <summary>
        /// Function Level-related operations
        /// </summary>
        /// <param name="oldFunctionalLevel">The old/previous functional level</param>
        /// <param name="newFunctionalLevel">The new/current functional level</param>
        private void ConvertDisplayApplication(ManagementLevel.ManagementLevel oldFunctionalLevel, ManagementLevel.ManagementLevel newFunctionalLevel)
        {
            // An unchanged level needs no conversion, so nothing is touched, not even the page
            // list refresh at the end.
            if (newFunctionalLevel == oldFunctionalLevel)
            {
                return;
            }

            // Targets below M2516 leave the application as it is and skip the page list and
            // navigation refresh as well.
            if (newFunctionalLevel < ManagementLevel.ManagementLevel.M2516)
            {
                return;
            }

            // Equal levels already returned, so the else branch only handles a decrease. The
            // comparisons use the enum's declared order.
            if (newFunctionalLevel > oldFunctionalLevel)
            {
                #region Functional Level increased

                // Both threshold blocks can run in one call. Going from M2516 to M16384 enters
                // this block and then the next one, in that order, so the next block looks up the
                // home page by the name this block has just set.
                if (oldFunctionalLevel < ManagementLevel.ManagementLevel.M4064 && newFunctionalLevel >= ManagementLevel.ManagementLevel.M4064)
                {
                    // Only a home page still named HomePage.SetupAppPageName is switched to
                    // SetupAppPage.SetupAppPageName; any other chosen home page is kept.
                    OperatingApplicationHomePage = OperatingApplicationHomePage == Template.HomePage.SetupAppPageName ? Template.SetupAppPage.SetupAppPageName : OperatingApplicationHomePage;

                    // from level 16 the numbers follow the pages' order, as a load gives them: the gaps removals left below are closed
                    int id = 0;
                    // ToList takes a snapshot of the operating pages in their current order, and
                    // id++ hands out 0, 1, 2… in that order. Each page is saved right after its Id
                    // changes.
                    _pages.Where(dp => ApplicationOwnerType.Operating == dp.ApplicationOwner).ToList().ForEach(item => { item.Id = id++; item.SaveToModel(); });
                }

                // Runs whenever the old level is below M16384 and the new one is at or above it,
                // whether or not the M4064 block ran first.
                if (oldFunctionalLevel < ManagementLevel.ManagementLevel.M16384 && newFunctionalLevel >= ManagementLevel.ManagementLevel.M16384
                    )
                {
                    // SingleOrDefault expects at most one page with the home page name. If no page
                    // matches, the protection step below is skipped.
                    var homePage = _pages.SingleOrDefault(item => item.PageName == OperatingApplicationHomePage);
                    if (homePage != null)
                    {
                        // From this level on, the home page is left without password protection.
                        homePage.IsPasswordProtected = false;
                    }

                    // Manage button inheritance for M6 pages
                    foreach (var page in _pages)
                    {
                        // Template types not listed here are left unchanged. Each handled page is
                        // saved to the model in its own case.
                        switch (page.TemplateId)
                        {
                            // For the alarm list page, the help and alarm list buttons get a
                            // caption that is not a label (false), whose text is the button enum's
                            // name.
                            case TemplateType.TypeCurrentPage:
                                // Display page template Is TYPE_CURRENTPAGE page (Alarm list page)
                                ResetButton(page, ButtonId.BTNID_HELP, false, ButtonId.BTNID_HELP.ToString());
                                ResetButton(page, ButtonId.BTNID_ALARMLIST, false, ButtonId.BTNID_ALARMLIST.ToString());
                                // Saving inside the case keeps the button changes made by
                                // ResetButton in the model.
                                page.SaveToModel();
                                break;
                            // These four types share one handling: the help button gets the
                            // AlarmVisuButton label, and the page's alarm action is added or
                            // updated if the page is one of the four graph or menu classes checked
                            // below.
                            case TemplateType.TypeCurPageWithMimic:
                            case TemplateType.TypeCurrentTable:
                            case TemplateType.TypeDataLogTable:
                            case TemplateType.TypeEditWithCV:
                                ResetButton(page, ButtonId.BTNID_HELP, true, DisplayResources.Label.Library.AlarmVisuButton);
                                // The type tests are independent, so a page that is none of the
                                // four classes only gets the button reset.
                                if (page is BarGraphTemplate)
                                {
                                    (page as BarGraphTemplate).AddOrUpdateAlarmAction();
                                }
                                if (page is MenuTemplate)
                                {
                                    (page as MenuTemplate).AddOrUpdateAlarmAction();
                                }
                                if (page is MonitorTemplate)
                                {
                                    (page as MonitorTemplate).AddOrUpdateAlarmAction();
                                }
                                if (page is VuMeterTemplate)
                                {
                                    (page as VuMeterTemplate).AddOrUpdateAlarmAction();
                                }
                                page.SaveToModel();
                                break;
                            // Pages of this type reset the direct-acknowledge button instead of
                            // help and are treated as CtrlTableTemplate for the alarm action.
                            case TemplateType.TypeCurTableWithAckn:
                                ResetButton(page, ButtonId.BTNID_DIRECTACKNOWL, true, DisplayResources.Label.Library.AlarmVisuButton);
                                (page as CtrlTableTemplate).AddOrUpdateAlarmAction();
                                page.SaveToModel();
                                break;
                        }
                    }
                    // Revalidates after every page has been updated, so messages reflect the
                    // converted state rather than a partial one.
                    DisplayValidatorManager.Instance.ValidateAll();
                }

                #endregion
            }
            else
            {
                #region Functional Level decreased

                // The mirror of the upward M4064 step: only a home page set to
                // SetupAppPage.SetupAppPageName is replaced. Any other home page stays.
                if (oldFunctionalLevel >= ManagementLevel.ManagementLevel.M4064 && newFunctionalLevel < ManagementLevel.ManagementLevel.M4064)
                {
                    if (OperatingApplicationHomePage == Template.SetupAppPage.SetupAppPageName)
                    {
                        var s = _pages.FirstOrDefault(item => item.ApplicationOwner == ApplicationOwnerType.Machine);
                        // The first page owned by the machine application becomes the home page.
                        // With no such page, it falls back to HomePage.SetupAppPageName.
                        OperatingApplicationHomePage = s != null ? s.PageName : Template.HomePage.SetupAppPageName;
                    }
                }

                // Going from M16384 straight down to M2516 enters the M4064 block first and then
                // this one.
                if (oldFunctionalLevel >= ManagementLevel.ManagementLevel.M16384 && newFunctionalLevel < ManagementLevel.ManagementLevel.M16384)
                {
                    // Collects the GUIDs of every TypeEditWithEmbeddedSchema and TypePresetScreen
                    // page. The query is lazy and reads _pages.
                    var pagesIds = _pages.Where(page => page.TemplateId == TemplateType.TypeEditWithEmbeddedSchema || page.TemplateId == TemplateType.TypePresetScreen).Select(page => page.PageGuid);

                    // The GUIDs are copied into a list first, so the loop does not iterate _pages
                    // while RemovePage changes it.
                    foreach (Guid pageGuid in new List<Guid>(pagesIds))
                    {
                        IEnumerable<DisplayPage> s = _pages.Where(item => item.PageGuid == pageGuid);
                        // The page is looked up again by GUID. A GUID that now matches no page, or
                        // more than one, is skipped.
                        if (s.Count() == 1)
                        {
                            RemovePage(s.First(), true, true, true);
                        }
                    }

                    // Manage button inheritance for M6 pages
                    foreach (var page in _pages)
                    {
                        switch (page.TemplateId)
                        {
                            // The alarm list page loses its help text, and both of its buttons
                            // become label captions with empty text.
                            case TemplateType.TypeCurrentPage:
                                // Display page template Is TYPE_CURRENTPAGE page (Alarm list page)
                                page.HelpText = string.Empty;
                                ResetButton(page, ButtonId.BTNID_HELP, true, string.Empty);
                                ResetButton(page, ButtonId.BTNID_ALARMLIST, true, string.Empty);
                                page.SaveToModel();
                                break;
                            case TemplateType.TypeCurPageWithMimic:
                            case TemplateType.TypeCurrentTable:
                            case TemplateType.TypeDataLogTable:
                            case TemplateType.TypeEditWithCV:
                                // The same handling as when the level rises: help button labelled
                                // AlarmVisuButton, and the alarm action added or updated for the
                                // four page classes.
                                ResetButton(page, ButtonId.BTNID_HELP, true, DisplayResources.Label.Library.AlarmVisuButton);
                                if (page is BarGraphTemplate)
                                {
                                    (page as BarGraphTemplate).AddOrUpdateAlarmAction();
                                }
                                if (page is MenuTemplate)
                                {
                                    (page as MenuTemplate).AddOrUpdateAlarmAction();
                                }
                                if (page is MonitorTemplate)
                                {
                                    (page as MonitorTemplate).AddOrUpdateAlarmAction();
                                }
                                if (page is VuMeterTemplate)
                                {
                                    (page as VuMeterTemplate).AddOrUpdateAlarmAction();
                                }
                                page.SaveToModel();
                                break;
                            // As on the way up, this type resets the direct-acknowledge button and
                            // refreshes its alarm action.
                            case TemplateType.TypeCurTableWithAckn:
                                ResetButton(page, ButtonId.BTNID_DIRECTACKNOWL, true, DisplayResources.Label.Library.AlarmVisuButton);
                                (page as CtrlTableTemplate).AddOrUpdateAlarmAction();
                                page.SaveToModel();
                                break;
                        }
                    }
                    // Revalidates once all removals and button rewrites are done.
                    DisplayValidatorManager.Instance.ValidateAll();
                }

                #endregion
            }

            // Runs after any level change at or above M2516, even if no threshold was crossed, so
            // the page list offered in the general parameters matches the new level.
            var pagesList = ComputePageListWithFunctionalLevel(newFunctionalLevel);
            GeneralParameters.SetPagesList(pagesList);
            // Navigation destinations are rebuilt from _pages after the removals above, so removed
            // pages are no longer offered as targets.
            NavigationViewModel.SetAvailableDestinations(_pages);
        }

        /// <summary>
        /// Only EmptyTemplate pages are changed; any other page returns without effect. The caption
        /// is set first, then the single event bound to the button, if there is one, gets its
        /// action type set to AlarmVisu.
        /// </summary>
        private void ResetButton(DisplayPage page, ButtonId buttonId, bool isButtonCaptionLabel, string buttonCaption)
        {
            var emptyTemplate = page as EmptyTemplate;
            if (emptyTemplate == null)
            {
                return;
            }

            emptyTemplate.SetButtonCaption(buttonId, isButtonCaptionLabel, buttonCaption);

            // SingleOrDefault expects at most one event per button, and it returns null when the
            // page has none.
            EventSelectorProperty eventAlarmVisuButton = (page as DisplayGraphicsBaseWithEventsViewModel).Events.SingleOrDefault(item => item.IsButtonEvent(buttonId));
            if (eventAlarmVisuButton != null)
            {
                eventAlarmVisuButton.ActionSelector.TypeAction = ActionType.AlarmVisu;
            }
        }

        /// <summary>
        /// Shorthand for AddMessage at DeviceMessageLevel.Error, using the same page and owner
        /// type.
        /// </summary>
        private void AddError(string errorMessage, DisplayPage pageInError, ApplicationOwnerType ownerType)
        {
            AddMessage(DeviceMessageLevel.Error, errorMessage, pageInError, ownerType);
        }

        /// <summary>
        /// Builds a DisplayMessage with this presenter as its validator, tags it with the owner
        /// type, and appends it to _presenterMessages. The same list is returned by Messages.
        /// </summary>
        private void AddMessage(DeviceMessageLevel messageLevel, string message, DisplayPage page, ApplicationOwnerType ownerType)
        {
            var displaymessage = new DisplayMessage(page, this, message, messageLevel);
            displaymessage.OwnerType = ownerType;
            _presenterMessages.Add(displaymessage);
        }
        #endregion
        #region Multilanguage support

        public string MultilingualSupportEnabledText
        {
            get { return JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources.DisplayMultilingualSupportEnabledText; }
        }

        /// <summary>
        /// Gets the user labels manager.
        /// </summary>
        public UserLabelManagerViewModel UserLabelsManager { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the display application is using multilingual support.
        /// </summary>
        public bool MultilingualSupportEnabled
        {
            // Reads straight from GeneralParameters. The setter below guards against
            // GeneralParameters being null.
            get
            {
                return GeneralParameters.MultilingualSupportEnabled;
            }

            set
            {
                // Without general parameters, the assignment is ignored and no event is raised.
                if (GeneralParameters == null)
                {
                    return;
                }

                var toggled = GeneralParameters.MultilingualSupportEnabled != value;
                // Only a real toggle does anything; assigning the current value saves and
                // publishes nothing.
                if (toggled)
                {
                    if (value == false)
                    {
                        // Switching off deactivates every language before the flag is stored and
                        // saved.
                        UserLabelsManager.Languages.Values.ToList().ForEach(item => item.IsActivated = false);
                    }

                    GeneralParameters.MultilingualSupportEnabled = value;

                    // Save parameters to model in all cases (if value is true, we have to save default language if it's first time multilanguage is activated)
                    GeneralParameters.SaveToModel();
                    // The event is published after saving, so subscribers see the persisted state,
                    // and only then is the binding notified.
                    PresenterHelper.Publish<MultilingualSupportEnabledChanged, MultilingualSupportEnabledChangedEventArgs>(new MultilingualSupportEnabledChangedEventArgs(value));
                    RaisePropertyChanged("MultilingualSupportEnabled");
                }
            }
        }

        /// <summary>
        /// Handles the language name changed event.
        /// </summary>
        /// <param name="e">The <see cref="UserLabelLanguageRenamingRequestedEventArgs"/> instance containing the event data.</param>
        private void OnUserLabelLanguageNameChanged(UserLabelLanguageRenamingRequestedEventArgs e)
        {
            // Rejected names show an error dialog and leave the language's name unchanged.
            if (IsLanguageNameValid(e.RequestedNewName) == false)
            {
                JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.MessageDialogBox.ShowDialog("Error", string.Format(CultureInfo.CurrentCulture, "The entered page name \"{0}\" cannot be applied", e.RequestedNewName), JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogIcon.Error, JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogButtons.Ok);
                return;
            }

            e.Language.Name = e.RequestedNewName;
        }

        /// <summary>
        /// Handles the translations import or export request.
        /// </summary>
        /// <param name="e">The <see cref="TranslationsImportExportRequestedEventArgs"/> instance containing the event data.</param>
        private void OnTranslationsImportExportRequested(TranslationsImportExportRequestedEventArgs e)
        {
            // Only import is wrapped in try/catch. Any import exception is reported to the user
            // through the attached view, while exceptions from export propagate to the caller.
            if (e.IsImport)
            {
                try
                {
                    UserLabelsManager.ImportTranslations(e.Format, e.LanguageCodes);
                }
                catch (Exception ex)
                {
                    // A file that is not a translations file fails in the reader, whichever way it is cut.
                    AttachedView.Display(string.Format(Resources.LocalizationResources.DisplayTranslationsFileNotRead, ex.Message), Resources.LocalizationResources.dlgInvalidOperationTitle, InformationLevel.Error);
                }
            }
            else
            {
                UserLabelsManager.ExportTranslations(e.Format, e.LanguageCodes);
            }
        }

        /// <summary>
        /// Valid means non-empty, at most 10 characters, and different from every existing language
        /// name by exact, case-sensitive equality. "Portuguese" (10 characters) passes if unused,
        /// and "Portuguese1" (11) fails. Renaming a language to its current name is refused too,
        /// because its own entry matches.
        /// </summary>
        private bool IsLanguageNameValid(string languageName)
        {
            return !string.IsNullOrEmpty(languageName) && languageName.Length <= 10 && !UserLabelManagerViewModel.Instance.Languages.Values.Any(item => item.Name == languageName);
        }

        #endregion

        public DisplayPage Page
        {
            // As a validator the presenter is not bound to a single page.
            get { return null; }
        }

        public IDisplayValidator Parent
        {
            // The presenter is its own parent in the validator tree.
            get { return this; }
        }

        /// <summary>
        /// Returns the live list that AddMessage fills, not a copy.
        /// </summary>
        public List<DisplayMessage> Messages
        {
            get { return _presenterMessages; }
        }

        public void AddInformation(string message)
        {
        }

        public void AddWarning(string message, bool usePage = true)
        {
        }

        public void AddError(string message)
        {
        }
    }
}
