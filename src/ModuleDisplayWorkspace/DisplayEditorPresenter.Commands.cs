/*
 * Imports a page from a serialized file, deletes the selected graphic element, saves the selected
 * page, and converts a template page into an advanced page, all on the display editor presenter.
 * Pages live in the _pages list and are mirrored in the _kpApplication model. AddPage and
 * RemovePage keep the list and the model in step, attach or detach the PagePropertyChanged handler
 * and, at level 5 or more, renumber operating pages so a removal leaves no gap in their Ids.
 * LoadFromModel rebuilds the page list from a loaded application and restores the operating home
 * page. The OperatingApplicationHomePage property, UpdateHomePage and UpdateHomePageIndex keep the
 * stored home page index matched to page positions after pages are added, removed or renamed.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Windows.Input;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
    using JaldeMex.Automation.SoMachineBasic.Entities.Display;
    using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
    using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
    using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
    using Business = JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;

    public partial class DisplayEditorPresenter : DisplayControllerBase<IDisplayEditorView>, IDisplayValidator, IDataErrorInfo
    {
        #region Commands

        #region ImportPageCommand

        /// <summary>
        /// Import Page from a previously saved pge
        /// [ImportPageCommandExecute] attach to the ImportPageCommand
        /// </summary>
        private void ImportPage()
        {
            // The number of operating pages is capped at SetupAppFirstPageIndex. When that count
            // is already reached, a dialog is shown and nothing is read from disk.
            if (_pages.Where(p => p.ApplicationOwner == ApplicationOwnerType.Operating).Count() >= SetupAppFirstPageIndex)
            {
                MessageDialogBox.ShowDialog(
                    Resources.LocalizationResources.dlgRemarkTitle,
                    Resources.LocalizationResources.dlgTooManyPage,
                    DialogIcon.None,
                    DialogButtons.OK);
                return;
            }

            // An empty or null name means no file was chosen. In that case nothing below runs, not
            // even the cursor change or the model save.
            string importPageFileName = ((ModuleDisplay)this.AttachedView).GetImportDisplayPageFullName();

            if (!string.IsNullOrEmpty(importPageFileName))
            {
                // The wait cursor is cleared at two points: the early return for an unsupported
                // level, and the end of this block.
                SECursor.OverrideCursor = Cursors.Wait;

                ExportPage importPage = null;

                // Only serialization, XML, IO and access errors are caught and shown. importPage
                // then stays null, so no page is added, but the date/time reorganization and the
                // model save further down still run.
                try
                {
                    using (var fs = new FileStream(importPageFileName, FileMode.Open, FileAccess.Read))
                    {
                        var serializer = new DataContractSerializer(typeof(ExportPage));
                        importPage = (ExportPage)serializer.ReadObject(fs);
                    }
                }
                catch (Exception ex) when (ex is SerializationException || ex is System.Xml.XmlException || ex is IOException || ex is UnauthorizedAccessException)
                {
                    AttachedView.Display(string.Format(Resources.LocalizationResources.DisplayPageFileNotRead, ex.Message), Resources.LocalizationResources.dlgInvalidOperationTitle, InformationLevel.Error);
                }

                // A file that deserializes but carries no Page is ignored without a message.
                if (importPage != null && importPage.Page != null)
                {
                    // A refused level shows a warning and returns before any page is built or
                    // added.
                    if (!IsImportingPageSupported(importPage, this.CurrentFunctionalLevel))
                    {
                        AttachedView.Display(
                            string.Format(LocalizationResources.DisplayImportPageNotSupportedMsg, importPage.FunctionalLevel),
                            LocalizationResources.DisplayImportPageNotSupportedTitle,
                                InformationLevel.Warning);

                        SECursor.OverrideCursor = null;

                        return;
                    }

                    // An editable page whose name is already used gets an empty name, so AddPage
                    // generates a unique default name for it if it is an operating page. A
                    // read-only page keeps its name even when it duplicates another.
                    if (!importPage.Page.IsReadOnly)
                    {
                        if (_pages.Any(p => p.PageName == importPage.Page.Name))
                        {
                            importPage.Page.Name = string.Empty;
                        }
                    }

                    // Builds the view-model page from the serialized page and its screen
                    // definition.
                    DisplayPage page = Business.Template.TemplateFactory.LoadFromModel(importPage.Page, importPage.Screen);

                    foreach (var item in page.Events)
                    {
                        // SelectedPage still holds the page that was selected before the import
                        // here, because the selection only moves to the new page further down.
                        item.SetCleanValidatorOwner(SelectedPage, SelectedPage);

                        NavigationViewModel pageNavigation = item.Action as NavigationViewModel;

                        if (pageNavigation != null)
                        {
                            // Only destinations starting with "D#" are kept. For example "D#AlmV"
                            // survives, while any user page name becomes an empty destination.
                            pageNavigation.Destination = pageNavigation.Destination.StartsWith("D#")
                                                         ? pageNavigation.Destination : string.Empty;
                        }
                    }

                    // The page is marked imported before AddPage. Because keepId is false, AddPage
                    // assigns a fresh Id, names the page if needed, attaches it to the model,
                    // copies the general password and validates.
                    page.SetImported();
                    AddPage(page, true);

                    RaisePropertyChanged(PagesPropertyName);
                    // The four monitored-variable checks run after the selection change. Each one
                    // runs only when both the property and its data object are present.
                    SelectedPage = page;

                    if (VariableMonitoredProperty != null && VariableMonitoredProperty.DataObject != null)
                    {
                        VariableMonitoredProperty.DataObject.Check();
                    }

                    if (VariableMonitoredMaxProperty != null && VariableMonitoredMaxProperty.DataObject != null)
                    {
                        VariableMonitoredMaxProperty.DataObject.Check();
                    }

                    if (VariableMonitoredMinProperty != null && VariableMonitoredMinProperty.DataObject != null)
                    {
                        VariableMonitoredMinProperty.DataObject.Check();
                    }

                    if (VariableMonitoredUnitProperty != null && VariableMonitoredUnitProperty.DataObject != null)
                    {
                        VariableMonitoredUnitProperty.DataObject.Check();
                    }

                    // The validator message list is refreshed once, after all the checks have run.
                    DisplayValidatorManager.Instance.UpdateMessageList();

                    OnPagesListChanged();

                    var selectedPageChangeEventHandler = new SelectedPageChangeEventArgs(page, ApplicationOwnerType.Common);
                    // The imported page is announced with ApplicationOwnerType.Common, whereas
                    // CommandAddPage announces new pages as ProjectPage.
                    PresenterHelper.Publish<SelectedPageChangeEvent, SelectedPageChangeEventArgs>(selectedPageChangeEventHandler);
                }

                // These steps run on every import where a file was chosen, even a failed one. The
                // date/time page is reorganized for the date format and then for the time format,
                // one argument per call. Then every page is saved back to the model.
                _dateTimePage.Organization(GeneralParameters.DateFormat, null);
                _dateTimePage.Organization(null, GeneralParameters.TimeFormat);

                foreach (var page in _pages)
                {
                    page.SaveToModel(null, null);
                }

                SECursor.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Both levels must reach Level05_Or_More. A file from a lower level is refused even in a
        /// level-5-or-more project, and a level-5 file is refused in a lower project.
        /// </summary>
        private static bool IsImportingPageSupported(ExportPage importingPage, ManagementLevel currentFunctionalLevel)
        {
            if (importingPage.FunctionalLevel < ManagementLevel.Level05_Or_More ||
                currentFunctionalLevel < ManagementLevel.Level05_Or_More)
            {
                return false;
            }

            return true;
        }

        #endregion ImportPageCommand

        #region DeleteCommand

        /// <summary>
        /// [DeleteCommandExecute] attach to the DeleteCommand
        /// </summary>
        public void DeleteCommandExecute()
        {
            // Both an element and a page must be selected. The element's view model is removed
            // from the page, the selection is cleared (which also empties the property grid), the
            // tool resets to None, and the element-list listeners are notified.
            if (SelectedElement != null && _selectedPage != null)
            {
                _selectedPage.RemoveElement(_selectedElement.ViewModel);
                SelectedElement = null;
                SelectedToolType = ToolsType.None;
                OnViewModelListChanged();
            }
        }

        /// <summary>
        /// [DeleteCommandCanExecute] inform the DeleteCommand if the command can be executed
        /// </summary>
        /// <returns>Return true if the command can be executed</returns>
        public bool DeleteCommandCanExecute()
        {
            // Only the element is tested here. If no page is selected, Execute does nothing.
            return SelectedElement != null;
        }

        /// <summary>
        /// Gets the DeleteCommand
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                // The command is created on first access and reused afterwards.
                return _deleteCommand ?? (_deleteCommand = new RelayCommand(DeleteCommandExecute, DeleteCommandCanExecute));
            }
        }
        #endregion DeleteCommand

        #region SaveModelCommand

        /// <summary>
        /// [SaveModelCommandExecute] attach to the SaveModelCommand
        /// </summary>
        public void SaveModelCommandExecute()
        {
            //IMA_0000146771 : Property grid loose focus when save by tips(ctrl+s)
            SelectedPageSaveToModel();
        }

        /// <summary>
        /// [SaveModelCommandCanExecute] inform the SaveModelCommand if the command can be executed
        /// </summary>
        /// <returns>Return true if the command can be executed</returns>
        public bool SaveModelCommandCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Gets the SaveModelCommand
        /// </summary>
        public ICommand SaveModelCommand
        {
            get
            {
                // The command is created once and then reused. Its CanExecute always returns true.
                return _saveModelPageCommand ?? (_saveModelPageCommand = new RelayCommand(SaveModelCommandExecute, SaveModelCommandCanExecute));
            }
        }

        #endregion SaveModelCommand

        #region ConvertToAdvancedModeCommand

        /// <summary>
        /// [ConvertToAdvancedModeCommandExecute] attach to the ConvertToAdvancedModeCommand
        /// </summary>
        public void ConvertToAdvancedModeCommandExecute()
        {
            // This is the same editable-template test that ConvertToAdvancedModeCommandCanExecute
            // applies.
            if (SelectedPage != null && !SelectedPage.IsReadOnly && SelectedPage.IsTemplate)
            {
                // The position in _pages is captured so the converted page can be reinserted at
                // the same slot. A page missing from the list stops the conversion.
                int index = _pages.IndexOf(SelectedPage);
                if (index == -1)
                {
                    return;
                }

                TemplateBase templatePage = SelectedPage as TemplateBase;
                if (templatePage == null)
                {
                    return;
                }

                // A null conversion result leaves the template page in place, unchanged.
                DisplayPage newPage = templatePage.ConvertToPage();

                if (newPage == null)
                {
                    return;
                }

                // The model position is read before RemovePage drops the template from the model.
                // It is -1 when the page is not found, and then the new model page is not moved.
                int modelIndex = _kpApplication.Pages.IndexOf(_kpApplication.FindPage(templatePage.PageGuid));
                // The removal runs without validation or publishing but with dispose. Destinations
                // are not cleared, the home page is not updated and renumbered pages are not
                // saved. At level 5 or more the later operating Ids are still lowered by one.
                RemovePage(_selectedPage, false, true, false);

                newPage.SetModel(_kpApplication);
                // The Move below assumes SaveToModel placed the new page last. Example: five model
                // pages with the template at index 2. After removal there are four, the new page
                // is appended at index 4, and the Move takes it back to index 2.
                newPage.SaveToModel();
                if (modelIndex >= 0)
                {
                    _kpApplication.Pages.Move(_kpApplication.Pages.Count - 1, modelIndex);
                }
                // The handler is attached directly instead of through AddPage. This keeps the Id
                // and name from the conversion and leaves the page password as set.
                newPage.Changed += new DisplayBaseViewModel.ChangedEventHandler(PagePropertyChanged);
                _pages.Insert(index, newPage);
                // Example: the template had Id 3 and was removed, so pages 4 and 5 dropped to 3
                // and 4. The new page carries Id 3, so every other operating page with Id 3 or
                // more goes back to 4 and 5.
                if (Level5OrMore)
                {
                    // the converted page keeps its number: the later pages, lowered by the removal, take theirs back
                    _pages.Where(dp => dp != newPage && ApplicationOwnerType.Operating == dp.ApplicationOwner && dp.Id >= newPage.Id).ToList()
                        .ForEach(item => item.Id += 1);
                }

                // Validation and the page-list notification run once here, because the removal
                // above skipped both.
                Valid();
                OnPagesListChanged();

                SelectedPage = newPage;
            }
        }

        /// <summary>
        /// [ConvertToAdvancedModeCommandCanExecute] inform the ConvertToAdvancedModeCommand if the command can be executed
        /// </summary>
        /// <returns>Return true if the command can be executed</returns>
        public bool ConvertToAdvancedModeCommandCanExecute()
        {
            return SelectedPage != null && SelectedPage.IsTemplate && !SelectedPage.IsReadOnly;
        }

        /// <summary>
        /// Gets the ConvertToAdvancedModeCommand
        /// </summary>
        public ICommand ConvertToAdvancedModeCommand
        {
            get
            {
                return _convertToAdvancedModeCommand ?? (_convertToAdvancedModeCommand = new RelayCommand(ConvertToAdvancedModeCommandExecute, ConvertToAdvancedModeCommandCanExecute));
            }
        }

        #endregion ConvertToAdvancedModeCommand

        #endregion Commands

        /// <summary>
        /// Called from the project change handler after the page list was emptied and
        /// CreateSetupApp ran. It adds one presenter page per valid model page, without per-page
        /// validation.
        /// </summary>
        private void LoadFromModel(KP_Application kpApplicationToLoad)
        {
            // This guard returns only when both the current and the given application are null.
            if (null == _kpApplication && null == kpApplicationToLoad)
            {
                return;
            }

            GeneralParameters.LoadFromModel(kpApplicationToLoad);

            _alarmVisuPage.LoadAlarmList(kpApplicationToLoad.AlarmBits);

            // The fallback home page is the setup app page name at level 5 or more, and empty
            // otherwise. A HomePage template found in the model replaces it.
            string defaultOperatingAppHomePage = Level5OrMore ? SetupAppPage.SetupAppPageName : string.Empty;

            foreach (KP_Page kpPage in kpApplicationToLoad.Pages)
            {
                DisplayPage displayPage = null;

                try
                {
                    // Any exception from the factory is treated like a null result, so that model
                    // page is skipped.
                    displayPage = Business.Template.TemplateFactory.LoadFromModel(kpPage, kpApplicationToLoad);
                }
                catch (Exception)
                {
                    // invalid page
                }

                // Invalid pages are never added. Only an invalid AlarmViewer page is salvaged: its
                // help text, custom events and right footer entries are copied onto the existing
                // _alarmVisuPage.
                if (displayPage == null)
                {
                    // manage invalid AlarmVisu page
                    // If KP_Page is an invalid AlarmVisu page (displayPage == null) we should preserve KPApplication properties
                    if (kpPage.TemplateId == TemplateType.AlarmViewer)
                    {
                        // IsLoading brackets the copy and is cleared before the alarm page is
                        // saved back to the model.
                        _alarmVisuPage.IsLoading = true;
                        _alarmVisuPage.HelpText = kpPage.HelpText;

                        _alarmVisuPage.RemoveCustomEvent();
                        _alarmVisuPage.AddCustomEvent(kpPage);

                        // footer right
                        if (kpPage.Zones[1].Objects[1].Attributes[0].DataObject is Label)
                        {
                            ((EmptyTemplate)_alarmVisuPage).Footer.LabelR2 = ((Label)kpPage.Zones[1].Objects[1].Attributes[0].DataObject).Name;
                        }
                        else if (kpPage.Zones[1].Objects[1].Attributes[0].DataObject is Text)
                        {
                            ((EmptyTemplate)_alarmVisuPage).Footer.TextR2 = ((Text)kpPage.Zones[1].Objects[1].Attributes[0].DataObject).TextValue;
                        }

                        // Zone 1, objects 1 and 2, first attribute each. A Label fills the label
                        // slot, a Text fills the text slot, and any other type leaves that footer
                        // slot as it was.
                        if (kpPage.Zones[1].Objects[2].Attributes[0].DataObject is Label)
                        {
                            ((EmptyTemplate)_alarmVisuPage).Footer.LabelR3 = ((Label)kpPage.Zones[1].Objects[2].Attributes[0].DataObject).Name;
                        }
                        else if (kpPage.Zones[1].Objects[2].Attributes[0].DataObject is Text)
                        {
                            ((EmptyTemplate)_alarmVisuPage).Footer.TextR3 = ((Text)kpPage.Zones[1].Objects[2].Attributes[0].DataObject).TextValue;
                        }

                        _alarmVisuPage.IsLoading = false;
                        _alarmVisuPage.SaveToModel();
                    }
                    continue;
                }

                // setting operating application home page
                if (displayPage.TemplateId == TemplateType.HomePage)
                {
                    defaultOperatingAppHomePage = ((HomePage)displayPage).OperatingApplicationHomePage;
                    continue;
                }

                // Only the first protected page with a nonzero password sets the general password.
                // After that the general password is nonzero, and AddPage copies it onto every
                // page added later.
                if (GeneralParameters.Password == 0 && displayPage.Password != 0 && displayPage.IsPasswordProtected)
                {
                    // set the default password of general parameters if not defined
                    GeneralParameters.Password = displayPage.Password;
                }

                // Any setup page with a nonzero password marks the whole setup application as
                // protected.
                if (displayPage.ApplicationOwner == ApplicationOwnerType.Setup && displayPage.Password != 0)
                {
                    GeneralParameters.IsSetupAppProtected = true;
                }

                // below level 16 a removal leaves the other numbers as they are: the load keeps them too
                AddPage(displayPage, false, !Level5OrMore);
                // The change notification is raised once per page added.
                RaisePropertyChanged(PagesPropertyName);
            }

            // format page recomputed when all date/time link and format loaded => need to set it, even if not changed
            GeneralParameters.DateFormat = GeneralParameters.DateFormat;
            GeneralParameters.TimeFormat = GeneralParameters.TimeFormat;

            OnPagesListChanged();

            // The general parameters get the page list filtered for the current functional level.
            var pageToCompute = ComputePageListWithFunctionalLevel(CurrentFunctionalLevel);
            GeneralParameters.SetPagesList(pageToCompute);

            // At level 5 or more, the page at the stored HomePageIndex becomes the home page
            // unless it is _homePage. Otherwise the fallback found above is used.
            OperatingApplicationHomePage = Level5OrMore && _pages[kpApplicationToLoad.HomePageIndex] != _homePage ? _pages[kpApplicationToLoad.HomePageIndex].PageName : defaultOperatingAppHomePage;
            GeneralParameters.SaveToModel();

            RaisePropertyChanged("AvailableHomePages");
            // Validation runs once for the whole load.
            Valid();
        }

        /// <summary>
        /// The Id is kept or taken from ComputeNewPageIndex for the page's owner. Only operating
        /// pages with an empty name get a generated unique name, so other empty names stay empty.
        /// </summary>
        private void AddPage(DisplayPage page, bool doValidation, bool keepId = false)
        {
            page.Id = keepId ? page.Id : ComputeNewPageIndex(page.ApplicationOwner);
            page.PageName = string.IsNullOrEmpty(page.PageName) && page.ApplicationOwner == ApplicationOwnerType.Operating ?
                            CreateUniqueOperatingPageDefaultName() : page.PageName;

            //we should attach model first as Page can't refresh company logo correctly when no owner.
            page.SetModel(_kpApplication);
            page.Changed += new DisplayBaseViewModel.ChangedEventHandler(PagePropertyChanged);
            // The page password is overwritten by the general password, whatever the page carried
            // before.
            page.Password = GeneralParameters.Password;
            _pages.Add(page);
            // The page joins _pages before it is saved, so it is already in the list when it
            // writes to the model.
            page.SaveToModel();

            if (doValidation)
            {
                Valid();
            }
        }

        private void RemovePage(DisplayPage page, bool doValidation, bool dispose = true, bool publishPageChanged = true)
        {
            string pageName = page.PageName;

            // The removed Id only matters at level 5 or more. Below that it is -1 and is not used.
            int removedPageId = Level5OrMore ? page.Id : -1;

            page.RemoveFromModel();

            // Removing a new delegate instance works because delegates compare equal by target and
            // method.
            page.Changed -= new DisplayBaseViewModel.ChangedEventHandler(PagePropertyChanged);

            _pages.Remove(page);

            // The page is dropped from the model, then its handler is detached, then it leaves the
            // list and the validator, in that order.
            DisplayValidatorManager.Instance.RemovePage(page);

            if (Level5OrMore)
            {
                // Setup application page id are not compute by engineering software, ignore them
                // written to the application, except while a project loads or a conversion gives them back
                _pages.Where(dp => ApplicationOwnerType.Operating == dp.ApplicationOwner && dp.Id > removedPageId).ToList()
                    .ForEach(item => { item.Id -= 1; if (publishPageChanged) item.SaveToModel(); }); // minus one
            }

            RaisePropertyChanged(PagesPropertyName);

            // When publishPageChanged is false, the notification, the validation (even when
            // doValidation is true), the destination clearing and the home page update are all
            // skipped.
            if (publishPageChanged)
            {
                OnPagesListChanged();

                if (doValidation)
                {
                    Valid();
                }

                // Remove all reference to the deleting page
                ChangeDestination(pageName, string.Empty);

                UpdateHomePage(DisplayInternalOperation.PageRemoved);
            }

            if (dispose)
            {
                // fix defect DE5208: Loading model from scratch create page and dispose =>  hardware page
                // are also removed from tree view
                page.Dispose();
            }
        }

        /// <summary>
        /// The null check is on the GeneralParameters instance, but the value itself is read and
        /// written through the DisplayGeneralParameterViewModel type. An empty value makes this
        /// getter call SetDefaultHomePage, so reading the property can change it.
        /// </summary>
        public string OperatingApplicationHomePage
        {
            get
            {
                if (GeneralParameters != null)
                {
                    if (string.IsNullOrEmpty(DisplayGeneralParameterViewModel.OperatingApplicationHomePage))
                    {
                        SetDefaultHomePage();
                    }

                    return DisplayGeneralParameterViewModel.OperatingApplicationHomePage;
                }

                return string.Empty;
            }
            set
            {
                if (GeneralParameters == null) // may happend ??
                {
                    return;
                }

                // Assigning the current value does nothing and raises no notification.
                if (DisplayGeneralParameterViewModel.OperatingApplicationHomePage == value)
                {
                    return;
                }

                DisplayGeneralParameterViewModel.OperatingApplicationHomePage = value;

                // If the stored value differs from the one just assigned, the method stops without
                // notifying or moving the index.
                if (DisplayGeneralParameterViewModel.OperatingApplicationHomePage != value)
                {
                    return;
                }

                RaisePropertyChanged("OperatingApplicationHomePage");
                RaisePropertyChanged("OperatingAppHomePage"); // Manage binding ... as new property is not display in Engineering Software

                // Pages are matched by name. An unknown name stays stored, but the home page index
                // is left unchanged.
                var newHomePage = _pages.FirstOrDefault(a => a.PageName == value);
                if (null == newHomePage)
                {
                    return;
                }

                int newHomePageIndex = _pages.IndexOf(newHomePage);

                this.UpdateHomePageIndex(newHomePageIndex);

                // At level 6 or more the new home page loses its password protection.
                if (CurrentFunctionalLevel >= ManagementLevel.Level06_Or_More)
                {
                    newHomePage.IsPasswordProtected = false;
                }
            }
        }

        /// <summary>
        /// Update the home page according to the operation
        /// </summary>
        /// <param name="operation">type of operation</param>
        private void UpdateHomePage(DisplayInternalOperation operation, params object[] args)
        {
            // GetCurrentHomePage throwing InvalidOperationException ends the update silently.
            DisplayPage currentHomePage = null;
            int newHomePageIndex;

            try
            {
                currentHomePage = this.GetCurrentHomePage();
            }
            catch (InvalidOperationException)
            {
                return;
            }

            switch (operation)
            {
                // Page removed: with no current home page the default is applied. Otherwise the
                // index is looked up again by name, because positions shifted. Example: home at 4
                // and page 1 removed gives home index 3.
                case DisplayInternalOperation.PageRemoved:
                    if (null == currentHomePage)
                    {
                        this.SetDefaultHomePage();
                        return;
                    }

                    newHomePageIndex = _pages.IndexOf(_pages.FirstOrDefault(a => a.PageName == currentHomePage.PageName));
                    this.UpdateHomePageIndex(newHomePageIndex);

                    break;

                // Page renamed: this acts only when no current home page is found, and only with
                // exactly two non-empty arguments, old name then new name. The stored name is
                // replaced when it equals the old name ordinally.
                case DisplayInternalOperation.PageRenamed:
                    if (null == currentHomePage)
                    {
                        if (args.Length != 2)
                        {
                            return;
                        }

                        string oldName = args[0] as string;
                        string newName = args[1] as string;

                        if (string.IsNullOrEmpty(oldName) || string.IsNullOrEmpty(newName))
                        {
                            return;
                        }

                        // Fix defect IMA_0000150066 : Can't rename home page and change operating application home page in UI
                        if (string.CompareOrdinal(DisplayGeneralParameterViewModel.OperatingApplicationHomePage, oldName) == 0)
                        {
                            DisplayGeneralParameterViewModel.OperatingApplicationHomePage = newName;
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// A negative index, meaning the page was not found, is ignored. Otherwise the index is
        /// stored as a byte and the general parameters are saved.
        /// </summary>
        private void UpdateHomePageIndex(int pageIndex)
        {
            if (pageIndex >= 0)
            {
                GeneralParameters.HomePageIndex = (byte)pageIndex;
                GeneralParameters.SaveToModel();
            }
        }
    }
}
