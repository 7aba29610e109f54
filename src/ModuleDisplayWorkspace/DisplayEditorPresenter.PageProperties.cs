/*
 * Presenter members that back the editor's property panel. General settings such as home page,
 * date and time format, password and setup protection are read from and written to
 * GeneralParameters, with fixed fallbacks when it is null. Per-page settings such as title, help
 * text and password protection act on SelectedPage. Add and insert commands check a parameter
 * array whose shape depends on the selected page's template, call that template's add method, save
 * the page and raise AddNewItemTemplateCommandExecuted. Dispose detaches every handler and empties
 * the page list, with message list updates suspended during the teardown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template.AlarmVizuPage;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    /// <summary>
    /// Presenter of display editor. 
    /// </summary>
    public partial class DisplayEditorPresenter : DisplayControllerBase<IDisplayEditorView>, IDisplayValidator, IDataErrorInfo
    {
        #region properties

        /// <summary>
        /// Defines <see cref="OperatingApplicationHomePage"/> depending on <see cref="Level5OrMore"/>
        /// </summary>
        private void SetDefaultHomePage()
        {

            // At level 5 or more, the home page becomes SetupAppPage.SetupAppPageName, but only
            // once pages exist; with _pages null the current value is kept.
            if (Level5OrMore)
            {

                if (_pages != null)
                {

                    OperatingApplicationHomePage = SetupAppPage.SetupAppPageName;

                }

            }

            else
            {

                // Below level 5, the first available home page entry's Item2 is used, or
                // HomePage.SetupAppPageName when the list is null or empty.
                OperatingApplicationHomePage = AvailableHomePages != null && AvailableHomePages.Any() ? AvailableHomePages[0].Item2.ToString() : HomePage.SetupAppPageName;

            }

        }

        /// <summary>
        /// Returns guessed home page
        /// </summary>
        private DisplayPage GetCurrentHomePage()
        {

            // The query is lazy and is enumerated again by each Count and Any below, matching
            // pages by exact name.
            IEnumerable<DisplayPage> homePageList = _pages.Where(item => item.PageName == OperatingApplicationHomePage);

            var condition = homePageList.Count() == 0 || homePageList.Count() == 1;

            // Two or more pages sharing the home page name throw InvalidOperationException. No
            // match returns null.
            if (!condition)
            {
                throw new InvalidOperationException(string.Format("More than 1 pages have the same name '{0}' !",
                                                                  OperatingApplicationHomePage));
            }

            return !homePageList.Any() ? null : homePageList.First();
        }

        /// <summary>
        /// List of page name for homepage
        /// </summary>
        public ObservableCollection<Tuple<object, object>> AvailableHomePages
        {
            get
            {
                if (GeneralParameters == null)
                {
                    return null;
                }

                // The choices are those of the ComboBoxProperty named "OperatingAppHomePage". Null
                // is returned if the parameters are missing or that property is absent or of
                // another type.
                var prop = GeneralParameters.FirstOrDefault(a => a.Name == "OperatingAppHomePage")
                           as ComboBoxProperty;

                if (prop == null)
                {
                    return null;
                }

                return prop.AvailableItems;
            }
        }

        #endregion

        /// <summary>
        /// Dispose instance
        /// </summary>
        public void Dispose()
        {
            // Updates to the message list are suspended for this presenter during the teardown and
            // re-enabled before the validator is cleaned.
            DisplayValidatorManager.Instance.DisableUpdateMessageList(this);

            base.Dispose(true);
            // Clearing the selection after base disposal also clears anything bound to the
            // selected page.
            SelectedPage = null;

            // Memory bit/word changed
            SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MemoryBitsMemoryAllocation.
                    PropertyChanged -= MemoryAllocationChanged;
            // Both memory allocations share the MemoryAllocationChanged handler, so it is detached
            // from each.
            SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MemoryWordsMemoryAllocation.
                    PropertyChanged -= MemoryAllocationChanged;

            SoMachineBasicContext.Instance.CurrentProject.NewProjectLoaded -= OnProjectOnNewProjectLoaded;
            SoMachineBasicContext.Instance.CurrentProject.NewProjectLoading -= OnProjectOnNewProjectLoading;

            SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.PropertyChanged -=
                    HandlerPlcPropertyChanged;

            CurrentProject.PropertyChanged -= CurrentProjectOnPropertyChanged;

            ((INotifyPropertyChanged)ApplicationContext).PropertyChanged -= ApplicationContextOnPropertyChanged;

            PresenterHelper.Unsuscribe<SelectedPageChangeEvent, SelectedPageChangeEventArgs>(OnSelectedPageChanged);
            PresenterHelper.Unsuscribe<CommandEvent, CommandEventArgs>(OnCommandExecute);

            // Serializers are cleared before the date system, general parameters and navigation
            // view models are flushed or disposed.
            _kpApplication.ClearAllSerializer();

            DateSystemViewModel.Flush();

            GeneralParameters.Dispose();

            NavigationViewModel.Flush();

            // Valid runs before _pages is cleared, so it still sees the pages.
            Valid();

            // global clean
            _pages.Clear();

            CurrentDisplayViewType = DisplayViewType.None;

            DisplayValidatorManager.Instance.EnableUpdateMessageList(this);
            DisplayValidatorManager.Instance.CleanValidator();

            // Raised last, so listeners see the emptied page list and a view type of None.
            OnPagesListChanged();
        }

        /// <summary>
        /// Gets the action types.
        /// </summary>
        /// <value>The action types.</value>
        public static Dictionary<ActionType, string> ActionTypes
        {
            get
            {
                // A new dictionary is built on every read, with exactly three entries: None,
                // InvokeFunction and ShowPage.
                return new Dictionary<ActionType, string>
                       {
                           {
                               ActionType.None,
                               LocalizationResources.ActionTypeNone
                           },
                           
                           {
                               ActionType.InvokeFunction,
                               LocalizationResources.ActionTypeFunction
                           },
                       {
                                ActionType.ShowPage,
                                LocalizationResources.ActionTypeNavigation
                            }

                       };
            }
        }

        /// <summary>
        /// Gets or sets the date.
        /// </summary>
        /// <value>
        /// The date format.
        /// </value>
        public DateFormat DateFormat
        {
            get
            {
                if (GeneralParameters != null)
                {
                    return GeneralParameters.DateFormat;
                }

                // Without general parameters, the displayed default is ddmmyy; the setter then
                // ignores writes and raises no change.
                return DateFormat.ddmmyy;
            }
            set
            {
                if (GeneralParameters != null)
                {
                    GeneralParameters.DateFormat = value;
                    RaisePropertyChanged("DateFormat");
                }
            }
        }

        public ObservableCollection<Tuple<object, object>> DateFormatEnum
        {
            get
            {
                if (GeneralParameters != null)
                {
                    // The choices come from the ComboBoxProperty named "DateFormat" in the general
                    // parameters.
                    return
                            (GeneralParameters.FirstOrDefault(a => a.Name == "DateFormat")
                             as ComboBoxProperty)
                                       .AvailableItems;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        /// <value>
        /// The time format.
        /// </value>
        public TimeFormat TimeFormat
        {
            get
            {
                if (GeneralParameters != null)
                {
                    return GeneralParameters.TimeFormat;
                }

                // Without general parameters, the default shown is HhMm12H, and writes are
                // ignored.
                return TimeFormat.HhMm12H;
            }
            set
            {
                if (GeneralParameters != null)
                {
                    GeneralParameters.TimeFormat = value;
                    RaisePropertyChanged("TimeFormat");
                }
            }
        }

        public ObservableCollection<Tuple<object, object>> TimeFormatEnum
        {
            get
            {
                if (GeneralParameters != null)
                {
                    // The choices come from the ComboBoxProperty named "TimeFormat".
                    return
                            (GeneralParameters.FirstOrDefault(a => a.Name == "TimeFormat")
                             as ComboBoxProperty)
                                       .AvailableItems;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public int Password
        {
            get
            {
                if (GeneralParameters == null)
                {
                    // Zero is returned when no general parameters are loaded.
                    return 0;
                }

                return GeneralParameters.Password;
            }
            set
            {
                if (GeneralParameters != null)
                {
                    GeneralParameters.Password = value;
                    // Validation runs after the new password is stored and before the binding is
                    // notified, so messages already reflect the new value.
                    Valid();
                    RaisePropertyChanged("Password");
                }
            }
        }

        /// <summary>
        /// Defines if executions are affected by Authorization Level
        /// </summary>
        public bool IsSetupAppProtected
        {
            get
            {
                return GeneralParameters != null &&
                       GeneralParameters.IsSetupAppProtected;

            }

            set
            {
                if (GeneralParameters != null)
                {
                    GeneralParameters.IsSetupAppProtected = value;
                    // As with Password, validation runs on the new value before notification.
                    Valid();
                    RaisePropertyChanged("IsSetupAppProtected");
                }
            }
        }

        public bool IsAlarmVizuPage
        {
            get
            {
                // False when no page is selected.
                return SelectedPage == null ? false : SelectedPage.TemplateId == TemplateType.AlarmVizuPage;
            }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get
            {
                if (SelectedPage == null)
                {
                    return string.Empty;
                }

                if (SelectedPage.TitleProperty == null)
                {
                    return string.Empty;
                }

                // Empty text is returned when there is no selected page or the page has no title
                // property.
                return SelectedPage.TitleProperty.Value;
            }
            set
            {
                // Writing the same text again does nothing, so no validator re-registration or
                // notification follows.
                if (SelectedPage != null && SelectedPage.TitleProperty != null && SelectedPage.TitleProperty.Value != value)
                {
                    SelectedPage.TitleProperty.Value = value;

                    // The title property's validator owner is re-set to the selected page after
                    // every change.
                    SelectedPage.TitleProperty.SetPropertyValidatorOwner(SelectedPage, ApplicationOwnerType.DisplayPage);
                    // The change is raised under the title property's own Name, not "Title", so
                    // bindings listening on that name refresh.
                    RaisePropertyChanged(TitlePropertyName);
                }
            }
        }

        /// <summary>
        /// Title property name, depends on language
        /// </summary>
        public string TitlePropertyName
        {
            get
            {
                if (SelectedPage != null)
                {
                    if (SelectedPage.TitleProperty != null)
                    {
                        return SelectedPage.TitleProperty.Name;
                    }
                    else
                    {
                        return String.Empty;
                    }
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the help text.
        /// </summary>
        /// <value>The help text.</value>
        public string HelpText
        {
            get
            {
                return SelectedPage == null ? string.Empty : SelectedPage.HelpText;
            }
            set
            {
                // A null value is ignored, while an empty string is stored.
                if (SelectedPage != null && value != null)
                {
                    SelectedPage.HelpText = value;

                    // The notification is queued on the application dispatcher at Normal priority,
                    // so it is raised after the current work on that thread, not during this
                    // setter.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                                               new Action(() => RaisePropertyChanged("HelpText")));
                }
            }
        }

        /// <summary>
        /// Is Password Protected
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is password protected; otherwise, <c>false</c>.
        /// </value>
        public bool IsPasswordProtected
        {
            get { return SelectedPage != null && SelectedPage.IsPasswordProtected; }
            set
            {
                // With no selected page, the value is dropped, but the change notification below
                // is still raised, so the binding rereads false.
                if (SelectedPage != null)
                {
                    SelectedPage.IsPasswordProtected = value;
                }

                RaisePropertyChanged("IsPasswordProtected");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is defined as home page.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is the home page; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelectedPageDefinedAsHomePage
        {
            // False when no page is selected, otherwise the page's own flag.
            get { return SelectedPage != null && SelectedPage.IsDefinedAsHomePage; }
        }

        /// <summary>
        /// Contains scroll properties
        /// </summary>
        public ScrollPanelViewModel CurrentScrollPanelViewModel { get; set; }

        /// <summary>
        /// SelectItem's Items source list
        /// </summary>
        public ObservableCollection<ScrollPanelObjectViewModel> ItemsProperty
        {
            get
            {
                // Null when the selected page has no scroll panel; otherwise the panel's live
                // Objects collection.
                if (CurrentScrollPanelViewModel == null)
                {
                    return null;
                }

                return CurrentScrollPanelViewModel.Objects;
            }
            // Assignments are ignored; the list always comes from CurrentScrollPanelViewModel.
            set { }
        }

        /// <summary>
        /// Contains the selected item
        /// </summary>
        public ScrollPanelObjectViewModel SelectedItem { get; set; }

        /// <summary>
        /// Contains the selected items
        /// </summary>
        public List<ScrollPanelObjectViewModel> SelectedItems { get; set; }

        /// <summary>
        /// Index must be used only if the list can grow
        /// </summary>
        public int SelectedIndex { get; set; }

        /// <summary>
        /// Initializes the items.
        /// </summary>
        private void InitItems()
        {
            // Takes the first scroll panel among the selected page's elements. SelectedPage must
            // be non-null here.
            ScrollPanelViewModel scrollPanelViewModel =
                (ScrollPanelViewModel)SelectedPage.Elements.FirstOrDefault(e => e is ScrollPanelViewModel);

            if (scrollPanelViewModel == null)
            {
                CurrentScrollPanelViewModel = null;
                return;
            }

            CurrentScrollPanelViewModel = scrollPanelViewModel;
        }

        /// <summary>
        /// Occurs when [add new item template command executed].
        /// </summary>
        public event EventHandler AddNewItemTemplateCommandExecuted
        {
            // Handlers are kept in _changedHandler, which the add and insert commands invoke after
            // a successful insertion.
            add { _changedHandler += value; }
            remove { _changedHandler -= value; }
        }

        public ICommand AddNewItemTemplateCommand
        {
            get
            {
                // Created on first read and reused afterwards.
                return _addNewItemTemplateCommand ?? (_addNewItemTemplateCommand = new RelayCommand(AddNewItemTemplateCommandExecute, AddNewItemTemplateCommandCanExecute));


            }
        }

        /// <summary>
        /// Can add when the parameter matches the template of the selected page and the item limit is not reached.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public bool AddNewItemTemplateCommandCanExecute(object parameter)
        {
            // Without a selected page, no item can be added.
            if (SelectedPage == null)
            {
                return false;
            }

            var objectParam = parameter as object[];

            switch (SelectedPage.TemplateId)
            {
                case TemplateType.MenuTemplate:
                    // Menu: two non-empty strings (name and destination) and fewer than 30 items.
                    // With 29 items the command is enabled; at 30 it is disabled.
                    return objectParam != null && objectParam.Length == 2 && !string.IsNullOrEmpty(objectParam[0] as string)
                           && !string.IsNullOrEmpty(objectParam[1] as string) && (ItemsProperty != null && ItemsProperty.Count < 30);

                case TemplateType.MonitorTemplate:
                    // Monitor: name and variable strings plus a third element that must be true,
                    // with the same 30-item limit.
                    return objectParam != null && objectParam.Length == 3 && !string.IsNullOrEmpty(objectParam[0] as string)
                           && !string.IsNullOrEmpty(objectParam[1] as string) && (bool)objectParam[2] && ItemsProperty != null && ItemsProperty.Count < 30;

                case TemplateType.CtrlTableTemplate:
                case TemplateType.VarWatchlistTemplate:
                    // Control table and variable watchlist: three non-empty strings and a fourth
                    // element that must be true, still capped at 30 items.
                    return objectParam != null && objectParam.Length == 4 && !string.IsNullOrEmpty(objectParam[0] as string)
                           && !string.IsNullOrEmpty(objectParam[1] as string) && !string.IsNullOrEmpty(objectParam[2] as string) && (bool)objectParam[3] && ItemsProperty != null && ItemsProperty.Count < 30;

                case TemplateType.AlarmVizuPage:
                    // Alarm page: name, variable and a true flag, limited to fewer than 20 entries
                    // in Alarms rather than 30 scroll panel items.
                    return objectParam != null && objectParam.Length == 3 && !string.IsNullOrEmpty(objectParam[0] as string)
                       && !string.IsNullOrEmpty(objectParam[1] as string) && (bool)objectParam[2] && Alarms != null && Alarms.Count < 20;

                default:


                    return false;
            }
        }

        /// <summary>
        /// Adds the new item.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void AddNewItemTemplateCommandExecute(object parameter)
        {
            var objectParam = parameter as object[];
            bool inserted;

            // The template id picks the add method. Each method also checks the page's class, so a
            // mismatch returns false and nothing is saved.
            switch (SelectedPage.TemplateId)
            {
                case TemplateType.MenuTemplate:
                    inserted = AddNewMenuItem(objectParam);
                    break;
                case TemplateType.MonitorTemplate:
                    inserted = AddNewMonitorItem(objectParam);
                    break;
                case TemplateType.CtrlTableTemplate:
                    inserted = AddNewCtrlTableItem(objectParam);
                    break;
                case TemplateType.VarWatchlistTemplate:
                    inserted = AddNewCtrlTableMonoItem(objectParam);
                    break;
                case TemplateType.AlarmVizuPage:
                    inserted = AddNewAlarmItem(objectParam);
                    break;
                default:
                    inserted = false;
                    break;
            }

            // Only a successful insertion saves the page to the model and then notifies
            // AddNewItemTemplateCommandExecuted.
            if (inserted)
            {
                SelectedPageSaveToModel();

                _changedHandler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Adds the new menu item.
        /// </summary>
        /// <param name="objectParam">The object param.</param>
        private bool AddNewMenuItem(object[] objectParam)
        {
            if (objectParam.Length == 2 && objectParam[0] is string
                &&
                SelectedPage is MenuTemplate)
            {
                // The second parameter may match either element of a destination tuple. Item2 is
                // used as the page name, and an empty name is used when nothing matches.
                Tuple<object, object> destinationPage =
                        NavigationViewModel.AvailableDestinations.FirstOrDefault(
                            t => (string)t.Item2 == objectParam[1] as string || (string)t.Item1 == objectParam[1] as string);

                string destinationPageName = destinationPage != null ? destinationPage.Item2.ToString() : String.Empty;

                var template = SelectedPage as MenuTemplate;


                var uniqueName = objectParam[0] as string;
                // The new item is created as a label or as plain text according to IsLabel.
                template.AddMenuItemTemplate(uniqueName, destinationPageName, IsLabel);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds the new monitor item.
        /// </summary>
        /// <param name="objectParam">The object param.</param>
        private bool AddNewMonitorItem(object[] objectParam)
        {
            if (objectParam.Length == 3 && objectParam[0] is string && objectParam[1] is string
                &&
                SelectedPage is MonitorTemplate)
            {
                var template = SelectedPage as MonitorTemplate;
                var uniqueName = objectParam[0] as string;
                var variableName = objectParam[1] as string;
                // The variable name is passed before the unique name, the reverse of the parameter
                // array's order.
                template.AddMonitorItemTemplate(variableName, uniqueName, IsLabel);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds the new control table item.
        /// </summary>
        /// <param name="objectParam">The object param.</param>
        private bool AddNewCtrlTableItem(object[] objectParam)
        {
            if (objectParam.Length == 4 && objectParam[0] is string && objectParam[1] is string && objectParam[2] is string
                &&
                SelectedPage is CtrlTableTemplate)
            {
                var template = SelectedPage as CtrlTableTemplate;
                var uniqueName = objectParam[0] as string;
                var variableName = objectParam[1] as string;
                var title = objectParam[2] as string;
                // The array's first three strings are passed in order as name, variable and title;
                // its fourth element is only checked by CanExecute.
                template.AddCtrlTableItem(uniqueName, variableName, title, IsLabel);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds the new variable watchlist item.
        /// </summary>
        /// <param name="objectParam">The object param.</param>
        private bool AddNewCtrlTableMonoItem(object[] objectParam)
        {
            // The VarWatchlistTemplate case needs a CtrlTableTemplateMono page and the same
            // four-element shape as the control table.
            if (objectParam.Length == 4 && objectParam[0] is string && objectParam[1] is string && objectParam[2] is string
                && SelectedPage is CtrlTableTemplateMono)
            {
                var template = SelectedPage as CtrlTableTemplateMono;
                var uniqueName = objectParam[0] as string;
                var variableName = objectParam[1] as string;
                var title = objectParam[2] as string;
                template.AddCtrlTableMonoItem(uniqueName, variableName, title, IsLabel);
                return true;
            }

            return false;
        }


        /// <summary>
        /// Adds the new Alarm item.
        /// </summary>
        /// <param name="objectParam">The object param.</param>
        private bool AddNewAlarmItem(object[] objectParam)
        {
            if (objectParam.Length == 3 && objectParam[0] is string && objectParam[1] is string
                && SelectedPage is AlarmVizuPage)
            {
                var template = SelectedPage as AlarmVizuPage;
                var uniqueName = objectParam[0] as string;
                var variableName = objectParam[1] as string;
                template.AddAlarmItem(uniqueName, variableName, IsLabel);
                // Raises a change for "Alarms" so bindings refresh and the 20-alarm limit in
                // CanExecute is evaluated against the new count.
                OnPropertyChanged(new PropertyChangedEventArgs("Alarms"));
                return true;
            }

            return false;
        }

        public ICommand InsertNewItemTemplateCommand
        {
            get
            {
                return _insertNewItemTemplateCommand ??
                       (_insertNewItemTemplateCommand = new RelayCommand(InsertNewItemTemplateCommandExecute,
                                                                         InsertNewItemTemplateCommandCanExecute));
            }
        }

        public bool InsertNewItemTemplateCommandCanExecute(object parameter)
        {
            // Insertion needs the same parameters as adding, plus a selected row: an index of -1
            // disables it.
            return AddNewItemTemplateCommandCanExecute(parameter) && SelectedIndex >= 0;
        }

        public void InsertNewItemTemplateCommandExecute(object parameter)
        {
            var objectParam = parameter as object[];
            bool inserted;

            switch (SelectedPage.TemplateId)
            {
                case TemplateType.MenuTemplate:
                    inserted = InsertMenuItemTemplate(objectParam);
                    break;
                case TemplateType.MonitorTemplate:
                    inserted = InsertMonitorItemTemplate(objectParam);
                    break;
                case TemplateType.CtrlTableTemplate:
                    inserted = InsertCtrlTableItemTemplate(objectParam);
                    break;
                case TemplateType.VarWatchlistTemplate:
                    inserted = InsertCtrlTableMonoItemTemplate(objectParam);
                    break;
                // Alarm pages have no insertion and fall through to the default case, so nothing
                // is saved or notified.
                case TemplateType.AlarmVizuPage:
                default:
                    inserted = false;
                    break;
            }

            if (inserted)
            {
                SelectedPageSaveToModel();
                _changedHandler(this, EventArgs.Empty);
            }
        }

        private bool InsertMonitorItemTemplate(object[] objectParam)
        {
            // Needs at least two strings, the unique name and the variable. Extra elements are not
            // read here.
            if (objectParam.Length >= 2 &&
                objectParam[0] is string &&
                objectParam[1] is string &&
                SelectedPage is MonitorTemplate)
            {
                var uniqueName = objectParam[0] as string;
                var variableName = objectParam[1] as string;
                var template = SelectedPage as MonitorTemplate;
                // The new item is placed at SelectedIndex, with the variable name passed before
                // the unique name.
                template.InsertMonitorItemTemplate(SelectedIndex, variableName, uniqueName, IsLabel);

                return true;
            }
            return false;
        }

    }
}
