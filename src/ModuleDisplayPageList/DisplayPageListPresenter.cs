/*
 * Backs the display module's page tree and its context menus. The tree holds four fixed root
 * nodes, plus a languages-support node while multilingual support is on. Page lists, outside
 * selection changes and language (de)activations arrive as UI-thread events and are turned into
 * tree children or a new SelectedItem. Most commands do no work here: they publish a CommandEvent
 * or a TranslationsImportExportRequested for subscribers to handle. The rename commands only put
 * the selected node into renaming mode, and OnRenaming rejects bad names. IsLockedOrConnected
 * gates nearly every command and the context menu, and Dispose undoes every subscription the
 * constructor makes.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Microsoft.Practices.Prism.Events;
    using Business.Controllers.ModuleDisplayWorkspace;
    using Business.Controllers.ModuleDisplayWorkspace.Enum;
    using Business.Controllers.ModuleDisplayWorkspace.Template;
    using Business.Controllers.ModuleDisplayWorkspace.UserLabels;
    using Business.Controllers.ModuleDisplayWorkspace.UserLabels.Events;
    using Business.Controllers.ModuleDisplayWorkspace.Validator;
    using Common.CommonCore.ManagementLevel;
    using Common.CommonHelper;
    using Common.CommonCore.UserNotification;
    using Display.UserLabelsInterfaces;
    using Entities;
    using Entities.Program;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
    using UI.Presenters.Common;
    using Events.Display;
    using ModuleDisplayEditor;
    using Resources;
    using ViewModels;
    /// <summary>
    /// The tree view binds to this presenter. It raises change notifications for SelectedItem,
    /// Pages, SelectedPage and IsLockedOrConnected, so bindings must use these exact names.
    /// </summary>
    public class DisplayPageListPresenter : DisplayControllerBase<IDisplayView>
    {
        #region FIELDS
        /// <summary>
        /// Raised after each page-list update. The Pages property it names is private, so the name
        /// is only a signal to listeners.
        /// </summary>
        private const string PagesPropertyName = "Pages";
        /// <summary>
        /// Raised after every outside selection event, even when no matching node was found and
        /// SelectedItem kept its value.
        /// </summary>
        private const string SelectedPagePropertyName = "SelectedPage";
        /// <summary>
        /// Starts as null until something assigns SelectedItem. While it holds a Page node, its
        /// Renaming event is routed to OnRenaming.
        /// </summary>
        private DisplayTreeItemViewModel _selectedItem;

        /// <summary>
        /// Each command is built on first read of its property and cached, so every binding and
        /// menu item shares one instance.
        /// </summary>
        private ICommand _addPageCommand;
        private ICommand _deletePageCommand;
        private ICommand _propertiesPageCommand;
        private ICommand _exportPageCommand;
        private ICommand _importPageCommand;
        private ICommand _renamePageCommand;
        private ICommand _renameBtnCommand;

        //Multilingual Report Translation feature
        private ICommand _importAllTranslationsToXmlCommand;
        /// <summary>
        /// The translation commands come in pairs: XML and XLS, for all languages or for the
        /// selected language, for import and for export.
        /// </summary>
        private ICommand _importAllTranslationsToXlsCommand;

        private ICommand _importSingleLanguageTranslationsToXmlCommand;
        private ICommand _importSingleLanguageTranslationsToXlsCommand;

        private ICommand _exportAllTranslationsToXmlCommand;
        private ICommand _exportAllTranslationsToXlsCommand;

        private ICommand _exportSingleLanguageTranslationsToXmlCommand;
        private ICommand _exportSingleLanguageTranslationsToXlsCommand;

        #endregion

        #region PROPERTIES / INDEXERS

        /// <summary>
        /// Read from the shared project context on every access. OnRenaming passes whether this
        /// level is at or below L1 to the ASCII serialization check.
        /// </summary>
        internal static ManagementLevel CurrentFunctionalLevel
        {
            get
            {
                return SoMachineBasicContext.Instance.CurrentProject.ManagementLevel;
            }
        }

        /// <summary>
        /// Filled in the constructor in a fixed order. The languages-support container is inserted
        /// at index 2 when multilingual support is enabled, which places it between general
        /// properties and the setup application.
        /// </summary>
        public ObservableCollection<DisplayTreeItemViewModel> RootNodes { get; private set; }
        /// <summary>
        /// Holds the last list received through PagesListChangeEvent. OnRenaming checks proposed
        /// names against every page in it.
        /// </summary>
        private ObservableCollection<DisplayPage> Pages { get; set; }

        /// <summary>
        /// Returns null when nothing is selected. Otherwise it returns whatever Page the selected
        /// node carries, which the delete and export checks test separately from the node type.
        /// </summary>
        public DisplayPage SelectedPage
        {
            get
            {
                if (this.SelectedItem == null)
                {
                    return null;
                }

                return this.SelectedItem.Page;
            }
        }

        public DisplayTreeItemViewModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }

            // Assigning the same node again is ignored only while that node is still marked
            // selected. Otherwise the full path runs: detach from the old node, store the new one,
            // mark it selected, hook renaming for page nodes, and notify.
            set
            {
                if (this._selectedItem != null)
                {
                    if (_selectedItem == value)
                    {
                        if (_selectedItem.IsSelected)
                        {
                            return;
                        }
                    }
                }

                // Detaching first means a node set twice in a row never ends up with OnRenaming
                // attached twice. It also stops a previously selected node from routing rename
                // requests here.
                if (_selectedItem != null)
                {
                    this._selectedItem.Renaming -= this.OnRenaming;
                }

                this._selectedItem = value;
                this._selectedItem.IsSelected = true;
                // Only Page nodes get name validation. Control nodes renamed through
                // RenameBtnCommand are not checked by this presenter.
                if (this._selectedItem.Type == ApplicationOwnerType.Page)
                {
                    this._selectedItem.Renaming += this.OnRenaming;
                }

                this.RaisePropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// True when the project is password-locked or the application is connected. Every
        /// CanExecute in this class except PropertiesCommandCanExecute returns false, or its
        /// single-language or export variant fails, while this is true.
        /// </summary>
        public bool IsLockedOrConnected
        {
            get
            {
                return CurrentProject.IsPasswordLocked || ApplicationContext.IsConnected;
            }
        }

        #endregion
        #region CTOR

        /// <summary>
        /// The four event subscriptions and the two PropertyChanged hooks made here are all removed
        /// again in Dispose.
        /// </summary>
        public DisplayPageListPresenter()
            : base()
        {

            // All handlers are subscribed with ThreadOption.UIThread, because they change
            // observable collections and properties bound to the view.
            PresenterHelper.Suscribe<PagesListChangeEvent, PagesListChangeEventArgs>(OnPagesListChanged, ThreadOption.UIThread);
            PresenterHelper.Suscribe<SelectedPageChangeEvent, SelectedPageChangeEventArgs>(OnSelectedPageChanged, ThreadOption.UIThread);
            // Subscribing to PagesListChangeEvent before publishing RefreshPagesList lets this
            // presenter receive any page list published in response. Note that RootNodes is only
            // created further down.
            PresenterHelper.Publish<CommandEvent, CommandEventArgs>(new CommandEventArgs(this, SharedCommandType.RefreshPagesList));

            PresenterHelper.Suscribe<MultilingualSupportEnabledChanged, MultilingualSupportEnabledChangedEventArgs>(OnMultilingualSupportEnabledChanged, ThreadOption.UIThread);
            PresenterHelper.Suscribe<UserLabelLanguageActivated, UserLabelLanguageActivatedEventArgs>(OnLanguageActivated, ThreadOption.UIThread);
            PresenterHelper.Suscribe<UserLabelLanguageDeactivated, UserLabelLanguageDeactivatedEventArgs>(OnLanguageDeactivated, ThreadOption.UIThread);

            // The order of these nodes matters: OnMultilingualSupportEnabledChanged inserts at
            // index 2. Lookups by type through GetRootNodeByType expect exactly one root node per
            // type.
            this.RootNodes = new ObservableCollection<DisplayTreeItemViewModel>
                             {
                                 new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeItemDisplayMessage, ApplicationOwnerType.MainDisplay),
                                 new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeItemGeneralProperties, ApplicationOwnerType.Application),
                                 new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeItemSetupApplication, ApplicationOwnerType.SetupAppication),
                                 new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeItemOperatingApplication, ApplicationOwnerType.OperatorApplication)
                             };
            // These handlers keep the combined lock/connection flag current. Dispose detaches them
            // so the project and context stop holding a reference to this presenter.
            this.CurrentProject.PropertyChanged += this.CurrentProjectOnPropertyChanged;
            this.ApplicationContext.PropertyChanged += this.ApplicationContextOnPropertyChanged;
        }

        #endregion
        #region PRIVATE METHODS + BEHAVIOUR

        /// <summary>
        /// Only IsConnected is relevant here. Other property names from the context are ignored.
        /// </summary>
        private void ApplicationContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsConnected")
            {
                this.RaisePropertyChanged("IsLockedOrConnected");
            }
        }

        /// <summary>
        /// Only IsPasswordLocked feeds IsLockedOrConnected. Any other project property change is
        /// ignored.
        /// </summary>
        private void CurrentProjectOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsPasswordLocked")
            {
                this.RaisePropertyChanged("IsLockedOrConnected");
            }
        }

        /// <summary>
        /// Raised by the selected page node before its name changes. Setting Cancel keeps the old
        /// name, and the user is warned.
        /// </summary>
        private void OnRenaming(object sender, PropertyChangingCancelEventArgs e)
        {
            DisplayTreeItemViewModel item = sender as DisplayTreeItemViewModel;
            if (item == null)
            {
                return;
            }

            // A name is refused if it is empty, is only whitespace, matches any existing PageName
            // exactly, or fails the ASCII serialization check. Any result other than -1 counts as
            // a failure. Because the page being renamed is itself in Pages, re-entering its
            // current name is refused too. For example, renaming "Page 2" to "Page 1" while a
            // "Page 1" exists is cancelled.
            string newName = e.NewValue;
            if (string.IsNullOrEmpty(newName) || string.IsNullOrEmpty(newName.Trim()) ||
                      this.Pages.Any((DisplayPage p) => p.PageName == newName) ||
                      AsciiExtension.IsSerializable(newName, CurrentFunctionalLevel <= ManagementLevel.L1) != -1)
            {
                e.Cancel = true;
                this.AttachedView.Display(LocalizationResources.DisplayPageNameRefused, LocalizationResources.dlgInvalidOperationTitle, InformationLevel.Warning);
            }
        }

        /// <summary>
        /// A null argument is ignored, and the previous list and tree children stay as they were.
        /// </summary>
        private void OnPagesListChanged(PagesListChangeEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // The main display root gets no page children. The setup root takes every
            // AlarmVizuPage whatever its owner. The operator root is sorted by Id, while the
            // application root keeps the list's own order.
            this.Pages = e.Pages;
            this.GetRootNodeByType(ApplicationOwnerType.Application).SetPagesChildren(e.Pages.Where((DisplayPage dp) => dp.ApplicationOwner == ApplicationOwnerType.Application));
            this.GetRootNodeByType(ApplicationOwnerType.SetupAppication).SetPagesChildren(e.Pages.Where((DisplayPage dp) => dp is AlarmVizuPage));
            this.GetRootNodeByType(ApplicationOwnerType.OperatorApplication).SetPagesChildren(e.Pages.Where((DisplayPage dp) => ApplicationOwnerType.OperatorApplication == dp.ApplicationOwner).OrderBy((DisplayPage dp) => dp.Id));
            this.RaisePropertyChanged(DisplayPageListPresenter.PagesPropertyName);
        }

        /// <summary>
        /// Maps a selection made elsewhere onto a tree node. Events whose sender is this presenter
        /// are ignored.
        /// </summary>
        private void OnSelectedPageChanged(SelectedPageChangeEventArgs e)
        {
            if (e == null || Equals(this, e.Sender))
            {
                return;
            }

            DisplayTreeItemViewModel localSelectedItem = null;
            switch (e.Type)
            {
                // The main display and application roots are selected directly, without looking at
                // e.Page.
                case ApplicationOwnerType.MainDisplay:
                    localSelectedItem = this.RootNodes.FirstOrDefault((DisplayTreeItemViewModel g) => g.Type == ApplicationOwnerType.MainDisplay);
                    break;

                // Setup pages are matched by page reference among the setup root's direct
                // children. If no child holds e.Page, the selection is left as it was.
                case ApplicationOwnerType.SetupAppication:
                    DisplayTreeItemViewModel setupAppContainer = this.RootNodes.FirstOrDefault((DisplayTreeItemViewModel g) => g.Type == ApplicationOwnerType.SetupAppication);
                    if (setupAppContainer != null)
                    {
                        localSelectedItem = setupAppContainer.Children.FirstOrDefault((DisplayTreeItemViewModel c) => c.Page == e.Page);
                    }

                    break;

                case ApplicationOwnerType.Application:
                    localSelectedItem = this.RootNodes.FirstOrDefault((DisplayTreeItemViewModel g) => g.Type == ApplicationOwnerType.Application);
                    break;

                // Both translation node types live directly under the application root and are
                // matched by type, not by page.
                case ApplicationOwnerType.TranslationViewPage:
                case ApplicationOwnerType.TranslationReportPage:
                    DisplayTreeItemViewModel applicationContainer = this.RootNodes.FirstOrDefault(g => g.Type == ApplicationOwnerType.Application);
                    if (applicationContainer != null)
                    {
                        localSelectedItem = applicationContainer.Children.FirstOrDefault(c => c.Type == e.Type);
                    }

                    break;
                // Here the container is found from the page's owner. For Page the page node itself
                // is selected. For any other type, the page node's first child of that type is
                // selected. For example, e.Type DisplayLabel with an operator-owned page selects
                // that page's first DisplayLabel child. Without a page, nothing changes.
                default:
                    if (e.Page != null)
                    {
                        DisplayTreeItemViewModel container = this.RootNodes.FirstOrDefault(g => g.Type == e.Page.ApplicationOwner);
                        if (container != null)
                        {
                            DisplayTreeItemViewModel pageNode = container.Children.FirstOrDefault(p => p.Page == e.Page);
                            if (pageNode != null)
                            {
                                localSelectedItem = e.Type == ApplicationOwnerType.Page ? pageNode : pageNode.Children.FirstOrDefault(c => c.Type == e.Type);
                            }
                        }
                    }

                    break;
            }
            // A failed lookup leaves the current selection untouched rather than clearing it.
            if (localSelectedItem != null)
            {
                this.SelectedItem = localSelectedItem;
            }

            this.RaisePropertyChanged(DisplayPageListPresenter.SelectedPagePropertyName);
        }

        /// <summary>
        /// The handler is idempotent: enabling when the container already exists, or disabling when
        /// it is absent, does nothing.
        /// </summary>
        private void OnMultilingualSupportEnabledChanged(MultilingualSupportEnabledChangedEventArgs e)
        {
            DisplayTreeItemViewModel languagesSupportNode = this.GetRootNodeByType(ApplicationOwnerType.LanguagesSupportContainer);

            if (e.MultilingualSupportEnabled)
            {
                if (languagesSupportNode != null)
                {
                    return;
                }

                // Languages activated while support was off were dropped by OnLanguageActivated
                // for lack of a container. Replaying ActivatedLanguages after the insert rebuilds
                // the children.
                this.RootNodes.Insert(2, new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeItemLanguagesSupport, ApplicationOwnerType.LanguagesSupportContainer));
                foreach (UserLabelLanguageViewModel language in UserLabelManagerViewModel.Instance.ActivatedLanguages)
                {
                    this.OnLanguageActivated(new UserLabelLanguageActivatedEventArgs(language));
                }
            }
            else
            {
                if (languagesSupportNode == null)
                {
                    return;
                }

                // Removing the container also discards its language children. Re-enabling rebuilds
                // them from ActivatedLanguages.
                this.RootNodes.Remove(languagesSupportNode);
            }
        }

        /// <summary>
        /// Adds a language node under the container, keeping children in ascending code order. It
        /// does nothing if the container is absent or the code is already present.
        /// </summary>
        private void OnLanguageActivated(UserLabelLanguageActivatedEventArgs e)
        {
            DisplayTreeItemViewModel languagesSupportNode = this.GetRootNodeByType(ApplicationOwnerType.LanguagesSupportContainer);

            if (languagesSupportNode == null)
            {
                return;
            }

            // This duplicate check keeps codes unique among children, which the SingleOrDefault in
            // OnLanguageDeactivated relies on.
            if (languagesSupportNode.Children.Any(item => item.Language.Code == e.LanguageActivated.Code))
            {
                return;
            }

            var node = new DisplayTreeItemViewModel(e.LanguageActivated);

            // Finds the positions of children whose code is greater than the new code. Inserting
            // before the first of them keeps the order. For example, children with codes 1 and 4
            // plus a new code 3 give positions [1], so the result is 1, 3, 4. With no larger code,
            // the node is appended.
            var indexes = languagesSupportNode.Children.Where(firstNode => firstNode.Language.Code > e.LanguageActivated.Code).Select(nodes => languagesSupportNode.Children.IndexOf(nodes));

            if (indexes.Any())
            {
                languagesSupportNode.Children.Insert(indexes.First(), node);
            }
            else
            {
                languagesSupportNode.Children.Add(node);
            }
        }

        /// <summary>
        /// Removes the child whose code matches. If the container or the child is missing, nothing
        /// happens.
        /// </summary>
        private void OnLanguageDeactivated(UserLabelLanguageDeactivatedEventArgs e)
        {
            DisplayTreeItemViewModel languagesSupportNode = this.GetRootNodeByType(ApplicationOwnerType.LanguagesSupportContainer);

            if (languagesSupportNode == null)
            {
                return;
            }

            DisplayTreeItemViewModel languageTextItemToRemove = languagesSupportNode.Children.SingleOrDefault(item => item.Language.Code == e.LanguageDeactivated.Code);
            if (languageTextItemToRemove != null)
            {
                languagesSupportNode.Children.Remove(languageTextItemToRemove);
            }
        }

        #endregion
        #region COMMANDS

        public ICommand AddPageCommand
        {
            get { return _addPageCommand ?? (_addPageCommand = new RelayCommand(this.AddPageCommandExecute, this.AddPageCommandCanExecute)); }
        }

        /// <summary>
        /// Adding a page needs no selection, only an unlocked, disconnected project.
        /// </summary>
        public bool AddPageCommandCanExecute()
        {
            return !this.IsLockedOrConnected;
        }

        public void AddPageCommandExecute()
        {
            // The page is not created here. The shared CommandEvent carries the request to its
            // subscribers.
            PresenterHelper.Publish<CommandEvent, CommandEventArgs>(new CommandEventArgs(this, SharedCommandType.AddPage));
        }

        public ICommand DeletePageCommand
        {
            get { return _deletePageCommand ?? (_deletePageCommand = new RelayCommand(this.DeletePageCommandExecute, this.DeletePageCommandCanExecute)); }
        }

        /// <summary>
        /// Only Page nodes of the operating application qualify. The SelectedPage null check runs
        /// before SelectedItem.Page is dereferenced. Setup and application pages can never be
        /// deleted from here.
        /// </summary>
        public bool DeletePageCommandCanExecute()
        {
            return this.SelectedItem != null && this.SelectedItem.Type == ApplicationOwnerType.Page && this.SelectedPage != null && this.SelectedItem.Page.ApplicationOwner == ApplicationOwnerType.OperatorApplication && !this.IsLockedOrConnected;
        }

        public void DeletePageCommandExecute()
        {
            PresenterHelper.Publish<CommandEvent, CommandEventArgs>(new CommandEventArgs(this, SharedCommandType.DeletePage));
        }

        public ICommand PropertiesCommand
        {
            get { return _propertiesPageCommand ?? (_propertiesPageCommand = new RelayCommand(this.PropertiesCommandExecute, this.PropertiesCommandCanExecute)); }
        }

        /// <summary>
        /// Always enabled, even when locked or connected. CreateContextMenu never adds this
        /// command.
        /// </summary>
        public bool PropertiesCommandCanExecute()
        {
            return true;
        }

        public void PropertiesCommandExecute()
        {
            PresenterHelper.Publish<CommandEvent, CommandEventArgs>(new CommandEventArgs(this, SharedCommandType.Properties));
        }

        public ICommand ExportPageCommand
        {
            get { return _exportPageCommand ?? (_exportPageCommand = new RelayCommand(this.ExportPageCommandExecute, this.ExportPageCommandCanExecute)); }
        }

        public bool ExportPageCommandCanExecute()
        {
            // Same rule as delete: an operator-application page node, with the project neither
            // locked nor connected.
            return this.SelectedItem != null && this.SelectedItem.Type == ApplicationOwnerType.Page && this.SelectedPage != null && this.SelectedItem.Page.ApplicationOwner == ApplicationOwnerType.OperatorApplication && !this.IsLockedOrConnected;
        }

        /// <summary>
        /// Exports a page
        /// </summary>
        public void ExportPageCommandExecute()
        {
            PresenterHelper.Publish<CommandEvent, CommandEventArgs>(new CommandEventArgs(this, SharedCommandType.ExportPage));
        }

        public ICommand ImportPageCommand
        {
            get { return _importPageCommand ?? (_importPageCommand = new RelayCommand(this.ImportPageCommandExecute, this.ImportPageCommandCanExecute)); }
        }

        public bool ImportPageCommandCanExecute()
        {
            // Import, like add, is independent of the selection.
            return !this.IsLockedOrConnected;
        }

        public void ImportPageCommandExecute()
        {
            PresenterHelper.Publish<CommandEvent, CommandEventArgs>(new CommandEventArgs(this, SharedCommandType.ImportPage));
        }

        public ICommand RenamePageCommand
        {
            get { return _renamePageCommand ?? (_renamePageCommand = new RelayCommand(this.RenamePageCommandExecute, this.RenamePageCommandCanExecute)); }
        }

        public bool RenamePageCommandCanExecute()
        {
            return !this.IsLockedOrConnected;
        }

        /// <summary>
        /// Only switches the selected node into renaming mode. The new name is checked later in
        /// OnRenaming. It assumes a node is selected, and read-only nodes are left alone.
        /// </summary>
        public void RenamePageCommandExecute()
        {
            if (!this._selectedItem.IsReadOnly)
            {
                this._selectedItem.RenamingMode = true;
            }
        }

        public ICommand RenameBtnCommand
        {
            get { return _renameBtnCommand ?? (_renameBtnCommand = new RelayCommand(this.RenameBtnCommandExecute, this.RenameBtnCommandCanExecute)); }
        }

        public bool RenameBtnCommandCanExecute()
        {
            return !this.IsLockedOrConnected;
        }

        /// <summary>
        /// Unlike RenamePageCommandExecute, this does not check IsReadOnly. CreateContextMenu only
        /// offers it for nodes that are not read-only.
        /// </summary>
        public void RenameBtnCommandExecute()
        {
            this._selectedItem.RenamingMode = true;
        }

        /// <summary>
        /// Multilingual Report Translation feature
        /// </summary>
        #region Multilingual Report Translation feature 

        public ICommand ImportAllTranslationsToXmlCommand
        {
            get { return _importAllTranslationsToXmlCommand ?? (_importAllTranslationsToXmlCommand = new RelayCommand(this.ImportAllTranslationsToXmlCommandExecute, this.ImportAllTranslationsToXmlCommandCanExecute)); }
        }

        private bool ImportAllTranslationsToXmlCommandCanExecute()
        {
            return !this.IsLockedOrConnected;
        }

        /// <summary>
        /// Across this class the first argument is true on every import request and false on every
        /// export request. This XML variant passes every value of UserLabelLanguageCode, not only
        /// the activated ones.
        /// </summary>
        private void ImportAllTranslationsToXmlCommandExecute()
        {
            var supportedLanguages = Enum.GetValues(typeof(UserLabelLanguageCode)) as UserLabelLanguageCode[];

            TranslationsImportExportRequestedEventArgs request = new TranslationsImportExportRequestedEventArgs(true, ImportExportFormat.Xml, supportedLanguages);

            PresenterHelper.Publish<TranslationsImportExportRequested, TranslationsImportExportRequestedEventArgs>(request);
        }

        public ICommand ImportAllTranslationsToXlsCommand
        {
            get { return _importAllTranslationsToXlsCommand ?? (_importAllTranslationsToXlsCommand = new RelayCommand(this.ImportAllTranslationsToXlsCommandExecute, this.ImportAllTranslationsToXlsCommandCanExecute)); }
        }

        private bool ImportAllTranslationsToXlsCommandCanExecute()
        {
            return !this.IsLockedOrConnected;
        }

        private void ImportAllTranslationsToXlsCommandExecute()
        {
            // Unlike the XML variant, this request carries null instead of a language list.
            TranslationsImportExportRequestedEventArgs request = new TranslationsImportExportRequestedEventArgs(true, ImportExportFormat.Xls, null);

            PresenterHelper.Publish<TranslationsImportExportRequested, TranslationsImportExportRequestedEventArgs>(request);
        }

        public ICommand ImportSingleLanguageTranslationsToXmlCommand
        {
            get { return _importSingleLanguageTranslationsToXmlCommand ?? (_importSingleLanguageTranslationsToXmlCommand = new RelayCommand(this.ImportSingleLanguageTranslationsToXmlCommandExecute, this.ImportSingleLanguageTranslationsToXmlCommandCanExecute)); }
        }

        /// <summary>
        /// Enabled only when the selected node carries a Language, which holds for the nodes built
        /// from a UserLabelLanguageViewModel.
        /// </summary>
        private bool ImportSingleLanguageTranslationsToXmlCommandCanExecute()
        {
            var language = this.SelectedItem != null ? this.SelectedItem.Language : null;

            return !this.IsLockedOrConnected && language != null;
        }

        private void ImportSingleLanguageTranslationsToXmlCommandExecute()
        {
            // Sends a one-element array with the selected language's code. It relies on the
            // CanExecute check having ensured a language is selected.
            TranslationsImportExportRequestedEventArgs request = new TranslationsImportExportRequestedEventArgs(true, ImportExportFormat.Xml, new[] { this.SelectedItem.Language.Code });

            PresenterHelper.Publish<TranslationsImportExportRequested, TranslationsImportExportRequestedEventArgs>(request);
        }

        public ICommand ImportSingleLanguageTranslationsToXlsCommand
        {
            get { return _importSingleLanguageTranslationsToXlsCommand ?? (_importSingleLanguageTranslationsToXlsCommand = new RelayCommand(this.ImportSingleLanguageTranslationsToXlsCommandExecute, this.ImportSingleLanguageTranslationsToXlsCommandCanExecute)); }
        }

        private bool ImportSingleLanguageTranslationsToXlsCommandCanExecute()
        {
            var language = this.SelectedItem != null ? this.SelectedItem.Language : null;

            return !this.IsLockedOrConnected && language != null;
        }

        private void ImportSingleLanguageTranslationsToXlsCommandExecute()
        {
            TranslationsImportExportRequestedEventArgs request = new TranslationsImportExportRequestedEventArgs(true, ImportExportFormat.Xls, new[] { this.SelectedItem.Language.Code });

            PresenterHelper.Publish<TranslationsImportExportRequested, TranslationsImportExportRequestedEventArgs>(request);
        }

        public ICommand ExportAllTranslationsToXmlCommand
        {
            get { return _exportAllTranslationsToXmlCommand ?? (_exportAllTranslationsToXmlCommand = new RelayCommand(this.ExportAllTranslationsToXmlCommandExecute, this.ExportAllTranslationsCommandToXmlCanExecute)); }
        }

        /// <summary>
        /// Export of all languages needs the languages-support container and at least one activated
        /// language under it.
        /// </summary>
        private bool ExportAllTranslationsCommandToXmlCanExecute()
        {
            if (this.IsLockedOrConnected)
            {
                return false;
            }

            DisplayTreeItemViewModel languagesSupportNode = this.GetRootNodeByType(ApplicationOwnerType.LanguagesSupportContainer);

            if (languagesSupportNode == null)
            {
                return false;
            }

            return languagesSupportNode.Children.Any();
        }

        /// <summary>
        /// Codes are collected in tree order, which OnLanguageActivated keeps ascending. Only
        /// languages shown in the tree are exported. This relies on CanExecute having confirmed the
        /// container exists.
        /// </summary>
        private void ExportAllTranslationsToXmlCommandExecute()
        {
            DisplayTreeItemViewModel languagesSupportNode = this.GetRootNodeByType(ApplicationOwnerType.LanguagesSupportContainer);

            List<UserLabelLanguageCode> activatedLanguageCodes = new List<UserLabelLanguageCode>();

            languagesSupportNode.Children.ToList().ForEach(item => activatedLanguageCodes.Add(item.Language.Code));

            TranslationsImportExportRequestedEventArgs request = new TranslationsImportExportRequestedEventArgs(false, ImportExportFormat.Xml, activatedLanguageCodes.ToArray());

            PresenterHelper.Publish<TranslationsImportExportRequested, TranslationsImportExportRequestedEventArgs>(request);
        }

        public ICommand ExportAllTranslationsToXlsCommand
        {
            get { return _exportAllTranslationsToXlsCommand ?? (_exportAllTranslationsToXlsCommand = new RelayCommand(this.ExportAllTranslationsToXlsCommandExecute, this.ExportAllTranslationsCommandToXlsCanExecute)); }
        }

        /// <summary>
        /// Same rule as the XML variant: not locked or connected, and at least one language node
        /// present.
        /// </summary>
        private bool ExportAllTranslationsCommandToXlsCanExecute()
        {
            if (this.IsLockedOrConnected)
            {
                return false;
            }

            DisplayTreeItemViewModel languagesSupportNode = this.GetRootNodeByType(ApplicationOwnerType.LanguagesSupportContainer);

            if (languagesSupportNode == null)
            {
                return false;
            }

            return languagesSupportNode.Children.Any();
        }

        /// <summary>
        /// Builds the same ascending list of activated codes as the XML export, differing only in
        /// format.
        /// </summary>
        private void ExportAllTranslationsToXlsCommandExecute()
        {
            DisplayTreeItemViewModel languagesSupportNode = this.GetRootNodeByType(ApplicationOwnerType.LanguagesSupportContainer);

            List<UserLabelLanguageCode> activatedLanguageCodes = new List<UserLabelLanguageCode>();

            languagesSupportNode.Children.ToList().ForEach(item => activatedLanguageCodes.Add(item.Language.Code));

            TranslationsImportExportRequestedEventArgs request = new TranslationsImportExportRequestedEventArgs(false, ImportExportFormat.Xls, activatedLanguageCodes.ToArray());

            PresenterHelper.Publish<TranslationsImportExportRequested, TranslationsImportExportRequestedEventArgs>(request);
        }

        public ICommand ExportSingleLanguageTranslationsToXmlCommand
        {
            get { return _exportSingleLanguageTranslationsToXmlCommand ?? (_exportSingleLanguageTranslationsToXmlCommand = new RelayCommand(this.ExportSingleLanguageTranslationsToXmlCommandExecute, this.ExportSingleLanguageTranslationsToXmlCommandCanExecute)); }
        }

        /// <summary>
        /// Same requirement as the single-language imports: the selected node must carry a
        /// Language.
        /// </summary>
        private bool ExportSingleLanguageTranslationsToXmlCommandCanExecute()
        {
            var languageIem = this.SelectedItem != null ? this.SelectedItem.Language : null;

            return !this.IsLockedOrConnected && languageIem != null;
        }

        private void ExportSingleLanguageTranslationsToXmlCommandExecute()
        {
            // Export of one language: false marks an export, and the array holds only the selected
            // code.
            TranslationsImportExportRequestedEventArgs request = new TranslationsImportExportRequestedEventArgs(false, ImportExportFormat.Xml, new[] { this.SelectedItem.Language.Code });

            PresenterHelper.Publish<TranslationsImportExportRequested, TranslationsImportExportRequestedEventArgs>(request);
        }

        public ICommand ExportSingleLanguageTranslationsToXlsCommand
        {
            get { return _exportSingleLanguageTranslationsToXlsCommand ?? (_exportSingleLanguageTranslationsToXlsCommand = new RelayCommand(this.ExportSingleLanguageTranslationsToXlsCommandExecute, this.ExportSingleLanguageTranslationsToXlsCommandCanExecute)); }
        }

        /// <summary>
        /// Mirrors the XML single-language export check.
        /// </summary>
        private bool ExportSingleLanguageTranslationsToXlsCommandCanExecute()
        {
            var languageItem = this.SelectedItem != null ? this.SelectedItem.Language : null;

            return !this.IsLockedOrConnected && languageItem != null;
        }

        private void ExportSingleLanguageTranslationsToXlsCommandExecute()
        {
            // Sends only the selected language's code, in XLS format.
            TranslationsImportExportRequestedEventArgs request = new TranslationsImportExportRequestedEventArgs(false, ImportExportFormat.Xls, new[] { this.SelectedItem.Language.Code });

            PresenterHelper.Publish<TranslationsImportExportRequested, TranslationsImportExportRequestedEventArgs>(request);
        }

        #endregion Multilingual Report Translation feature 

        #endregion
        #region METHODS / FUNCTIONS

        /// <summary>
        /// Called per item to build its context menu. The listed types get no menu at all:
        /// parent.ContextMenu is set to null so an older menu does not linger.
        /// </summary>
        internal void CreateContextMenu(FrameworkElement parent, DisplayTreeItemViewModel itemViewModel)
        {
            if (itemViewModel.Type == ApplicationOwnerType.MainDisplay ||
                itemViewModel.Type == ApplicationOwnerType.SetupAppication ||
                itemViewModel.Type == ApplicationOwnerType.Application ||
                itemViewModel.Type == ApplicationOwnerType.ReportTranslationViewContainer ||
                itemViewModel.Type == ApplicationOwnerType.TranslationViewPage ||
                itemViewModel.Type == ApplicationOwnerType.TranslationReportPage)
            {
                parent.ContextMenu = null;

                return;
            }

            ContextMenu contextMenu = new ContextMenu();
            switch (itemViewModel.Type)
            {
                // The operating application root offers only add and import. Which entries are
                // enabled still follows each command's CanExecute.
                case ApplicationOwnerType.OperatorApplication:
                    contextMenu.Items.Add(new MenuItem
                                          {
                                              Header = LocalizationResources.treeMenuAddPage,
                                              Command = this.AddPageCommand
                                          });

                    contextMenu.Items.Add(new MenuItem
                                          {
                                              Header = LocalizationResources.treeMenuImportPage,
                                              Command = this.ImportPageCommand
                                          });

                    break;
                // Remove and export are always listed for a page node, and rename only when the
                // node is not read-only. DeletePageCommand and ExportPageCommand still disable
                // themselves for pages outside the operating application.
                case ApplicationOwnerType.Page:
                    contextMenu.Items.Add(new MenuItem
                                          {
                                              Header = LocalizationResources.treeMenuRemovePage,
                                              Command = this.DeletePageCommand
                                          });
                    if (!itemViewModel.IsReadOnly)
                    {
                        contextMenu.Items.Add(new MenuItem
                                              {
                                                  Header = LocalizationResources.treeMenuRenamePage,
                                                  Command = this.RenamePageCommand
                                              });
                    }

                    contextMenu.Items.Add(new MenuItem
                                          {
                                              Header = LocalizationResources.treeMenuExportPage,
                                              Command = this.ExportPageCommand
                                          });

                    break;
                // Control nodes under a page only offer renaming, and only when they are not
                // read-only.
                case ApplicationOwnerType.DisplayButton:
                case ApplicationOwnerType.DisplayLabel:
                case ApplicationOwnerType.DisplayNavigationButton:
                case ApplicationOwnerType.DisplayRectangleArea:
                    if (!itemViewModel.IsReadOnly)
                    {
                        contextMenu.Items.Add(new MenuItem
                        {
                            Header = LocalizationResources.treeMenuRenameButton,
                            Command = this.RenameBtnCommand
                        });
                    }
                    break;
                //Multilingual Report Translation
                case ApplicationOwnerType.LanguagesSupportContainer:
                    MenuItem importMenu = new MenuItem
                    {
                        Header = LocalizationResources.mnuImport,

                    };

                    importMenu.Items.Add(new MenuItem
                    {
                        Header = LocalizationResources.mnuImportFromXml,
                        Command = this.ImportAllTranslationsToXmlCommand
                    });

                    importMenu.Items.Add(new MenuItem
                    {
                        Header = LocalizationResources.mnuImportFromXls,
                        Command = this.ImportAllTranslationsToXlsCommand
                    });

                    contextMenu.Items.Add(importMenu);

                    MenuItem exportMenu = new MenuItem
                    {
                        Header = LocalizationResources.mnuExport,
                    };

                    exportMenu.Items.Add(new MenuItem
                    {
                        Header = LocalizationResources.mnuExportToXml,
                        Command = this.ExportAllTranslationsToXmlCommand
                    });

                    exportMenu.Items.Add(new MenuItem
                    {
                        Header = LocalizationResources.mnuExportToXls,
                        Command = this.ExportAllTranslationsToXlsCommand
                    });

                    contextMenu.Items.Add(exportMenu);
                    break;
                // A single language node gets the same submenu layout, wired to the
                // single-language commands that act on SelectedItem.
                case ApplicationOwnerType.Language:

                    MenuItem LanguageimportMenu = new MenuItem
                    {
                        Header = LocalizationResources.mnuImport,
                    };

                    LanguageimportMenu.Items.Add(new MenuItem
                    {
                        Header = LocalizationResources.mnuImportFromXml,
                        Command = this.ImportSingleLanguageTranslationsToXmlCommand
                    });

                    LanguageimportMenu.Items.Add(new MenuItem
                    {
                        Header = LocalizationResources.mnuImportFromXls,
                        Command = this.ImportSingleLanguageTranslationsToXlsCommand
                    });

                    contextMenu.Items.Add(LanguageimportMenu);

                    MenuItem LanguageexportMenu = new MenuItem
                    {
                        Header = LocalizationResources.mnuExport
                    };

                    LanguageexportMenu.Items.Add(new MenuItem
                    {
                        Header = LocalizationResources.mnuExportToXml,
                        Command = this.ExportSingleLanguageTranslationsToXmlCommand
                    });

                    LanguageexportMenu.Items.Add(new MenuItem
                    {
                        Header = LocalizationResources.mnuExportToXls,
                        Command = this.ExportSingleLanguageTranslationsToXlsCommand
                    });

                    contextMenu.Items.Add(LanguageexportMenu);
                    break;
                // Any type not matched above gets the full page menu, with rename left out for
                // read-only nodes.
                default:
                    contextMenu.Items.Add(new MenuItem
                    {
                        Header = LocalizationResources.treeMenuAddPage,
                        Command = this.AddPageCommand
                    });

                    contextMenu.Items.Add(new MenuItem
                    {
                        Header = LocalizationResources.treeMenuRemovePage,
                        Command = this.DeletePageCommand
                    });

                    if (!itemViewModel.IsReadOnly)
                    {
                        contextMenu.Items.Add(new MenuItem
                        {
                            Header = LocalizationResources.treeMenuRenamePage,
                            Command = this.RenamePageCommand
                        });
                    }

                    contextMenu.Items.Add(new MenuItem
                    {
                        Header = LocalizationResources.treeMenuImportPage,
                        Command = this.ImportPageCommand
                    });

                    contextMenu.Items.Add(new MenuItem
                    {
                        Header = LocalizationResources.treeMenuExportPage,
                        Command = this.ExportPageCommand
                    });


                    break;
            }

            // The menu's enabled state reflects the flag at the moment this method runs. A later
            // lock or connection change does not update a menu already assigned.
            if (this.IsLockedOrConnected)
            {
                contextMenu.IsEnabled = false;
                contextMenu.StaysOpen = false;

            }
            else
            {
                contextMenu.IsEnabled = true;
                contextMenu.StaysOpen = true;
            }

            parent.ContextMenu = contextMenu;
        }

        #endregion
        #region DISPOSE

        /// <summary>
        /// Calls Dispose(true) first, then removes every handler and event subscription added in
        /// the constructor, so no further events reach this presenter.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            this.CurrentProject.PropertyChanged -= this.CurrentProjectOnPropertyChanged;
            this.ApplicationContext.PropertyChanged -= this.ApplicationContextOnPropertyChanged;
            PresenterHelper.Unsuscribe<PagesListChangeEvent, PagesListChangeEventArgs>(OnPagesListChanged);
            PresenterHelper.Unsuscribe<SelectedPageChangeEvent, SelectedPageChangeEventArgs>(OnSelectedPageChanged);

            PresenterHelper.Unsuscribe<MultilingualSupportEnabledChanged, MultilingualSupportEnabledChangedEventArgs>(OnMultilingualSupportEnabledChanged);
            PresenterHelper.Unsuscribe<UserLabelLanguageActivated, UserLabelLanguageActivatedEventArgs>(OnLanguageActivated);
            PresenterHelper.Unsuscribe<UserLabelLanguageDeactivated, UserLabelLanguageDeactivatedEventArgs>(OnLanguageDeactivated);
        }

        #endregion
        #region PRIVATE METHODS / FUNCTIONS

        /// <summary>
        /// Returns null when no root has the type, as with the languages container while
        /// multilingual support is off. SingleOrDefault throws if two roots share a type, which the
        /// insert guard in OnMultilingualSupportEnabledChanged prevents.
        /// </summary>
        private DisplayTreeItemViewModel GetRootNodeByType(ApplicationOwnerType type)
        {
            return this.RootNodes.SingleOrDefault(item => item.Type == type);
        }

        /// <summary>
        /// Checks the item's own page, then the page of each direct child. Grandchildren are not
        /// examined, and the first error found returns true.
        /// </summary>
        private bool IsItemInError(DisplayTreeItemViewModel item)
        {
            if (DisplayValidatorManager.Instance.IsPageContainsErrorMessage(item.Page))
            {
                return true;
            }

            foreach (DisplayTreeItemViewModel child in item.Children)
            {
                if (DisplayValidatorManager.Instance.IsPageContainsErrorMessage(child.Page))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion
    }
}
