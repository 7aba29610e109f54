/*
 * Presenter state and setup for the display editor: the page collection and selection, the
 * template pages, item-property and function fields, and its own validation messages. The
 * constructor registers the presenter with the shared DisplayValidatorManager singleton and relays
 * that manager's property changes as its own. It also subscribes to event-aggregator events on the
 * UI thread and to project, memory-allocation and PLC changes. It makes sure the project has a
 * display configuration before publishing an initial page selection for the operating application.
 * Valid rebuilds this presenter's messages and pushes them to the manager only when they changed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using BusinessResources = JaldeMex.Automation.SoMachineBasic.Business.Resources.LocalizationResources;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Graphics;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    public partial class DisplayEditorPresenter : DisplayControllerBase<IDisplayEditorView>, IDisplayValidator, IDataErrorInfo
    {
        /// <summary>
        /// First page index for setup-application pages; operating-application pages start at 0 per
        /// the next constant, leaving 100 indices between the two ranges.
        /// </summary>
        const int SetupAppFirstPageIndex = 100;
        const int OperatingAppFirstPageIndex = 0;
        /// <summary>
        /// Set to ALL, so every display variable type is accepted where this constant applies.
        /// </summary>
        const DisplayVariableTypeAllowedEnum KDleBarGraphAuthorizeType = DisplayVariableTypeAllowedEnum.ALL;
        #region prop&members
        #region commands
        private ICommand _deleteCommand;
        private ICommand _convertToAdvancedModeCommand;
        private ICommand _saveModelPageCommand;
        private bool _isLabel;
        #endregion
        private int _scale;
        private ObservableCollection<DisplayPage> _pages;

        private static string PagesPropertyName { get { return "Pages"; } }

        private DisplayPage _selectedPage;

        private DisplayGraphicsBaseViewModel _selectedProperties;
        private ToolsType _selectedToolType;
        private DisplayBaseView _selectedElement;

        /// <summary>
        /// Static, so each constructed presenter replaces the instance that every other presenter
        /// reads through this field.
        /// </summary>
        public static DisplayGeneralParameterViewModel GeneralParameters;

        private KP_Application _kpApplication;
        private DisplayViewType _currentDisplayViewType;
        private string _variableMonitoredValue;
        private EventSelectorProperty _currentEvent;
        private static TemplateType _doubleClickRoutine;

        public static string ScalePropertyName { get { return "Scale"; } }
        private ContentSelectorProperty _variableMonitoredProperty;
        private string _variableMonitoredUnit;
        private ContentSelectorProperty _variableMonitoredUnitProperty;
        private string _variableMonitoredMin;
        private ContentSelectorProperty _variableMonitoredMinProperty;
        private string _variableMonitoredMax;
        private ContentSelectorProperty _variableMonitoredMaxProperty;
        private BoolProperty _editVariableMonitoredProperty;
        /// <summary>
        /// Static cache filled by GetDialogWindow; once set, the same window is returned to all
        /// callers.
        /// </summary>
        private static DialogWindow assistantWindows;
        private bool _editMonitoredVariable;
        #region and error
        private DisplayValidatorManager _validatorManager;
        private List<DisplayMessage> _presenterMessages;
        /// <summary>
        /// Returns the shared manager's message collection, not the _presenterMessages list this
        /// presenter fills in Valid.
        /// </summary>
        public ObservableCollection<DisplayMessage> AllMessages
        {
            get
            {
                return _validatorManager.Messages;
            }
        }
        public DeviceMessageLevel MaxDisplayErrorLevel
        {
            get
            {
                return _validatorManager.MaxDisplayErrorLevel;
            }
        }
        /// <summary>
        /// Snapshots the previous messages, clears the list and re-adds current errors through
        /// AddError, then notifies the manager only if the result differs. For example, if the
        /// password is 0 on two runs in a row, both runs produce the same single error and the
        /// second makes no update call.
        /// </summary>
        private void Valid()
        {
            //copy all old presenter messages
            var allOldMessages = new List<DisplayMessage>(_presenterMessages);
            _presenterMessages.Clear();
            //check if there are some app setup
            if (_pages.Count(pg => pg.ApplicationOwner == ApplicationOwnerType.SETUP_APP) > 0
            && _homePage != null && string.IsNullOrEmpty(_homePage.OperatingApplicationHomePage))
                AddError(BusinessResources.OperatingApplicationHomePageNotDefined, null, ApplicationOwnerType.OPERATING_APP);
            if (!IsGeneralPropertiesPasswordCorrect())
                AddError(LocalizationResources.DisplayGeneralPropertiesInvalidPassword, null, ApplicationOwnerType.OPERATING_APP);

            // Comparing against the snapshot avoids redundant UpdateValidator calls when nothing
            // changed.
            if (!DisplayValidatorManager.AreEquals(_presenterMessages, allOldMessages))
                DisplayValidatorManager.Instance.UpdateValidator(this, true);
        }

        /// <summary>
        /// Inclusive range check: 1 and 9999 pass, while 0 and 10000 fail.
        /// </summary>
        private bool IsGeneralPropertiesPasswordCorrect()
        {
            return Password >= 1 && Password <= 9999;
        }

        /// <summary>
        /// Forwards the manager's property name unchanged, so bindings to AllMessages or
        /// MaxDisplayErrorLevel refresh when the manager raises those names.
        /// </summary>
        void _validatorManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }

        #endregion

        #region template
        private HomePage _homePage;
        private DateTimePage _dateTimePage;
        private MonitorSetupPage _monitorPage;
        private AlarmHistoryPage _alarmHistoryPage;
        private AlarmVizuPage _alarmVisuPage;
        #endregion
        #region Item Propertie
        private ICommand _addNewItemTemplateCommand;
        private ICommand _insertNewItemTemplateCommand;
        private ICommand _removeObjectFromItemsPropertyCommand;
        private ContentSelectorProperty _dbleValue1Selector;
        private string _dbleValue1;
        private ContentSelectorProperty _dbleValue2Selector;
        private string _dbleValue2;
        private ContentSelectorProperty _dbleUnit1Selector;
        private string _dbleUnit1;
        private ContentSelectorProperty _dbleUnit2Selector;
        private string _dbleUnit2;
        private ContentSelectorProperty _dbleMin1Selector;
        private string _dbleMin1;
        private ContentSelectorProperty _dbleMin2Selector;
        private string _dbleMin2;
        private ContentSelectorProperty _dbleMax1Selector;
        private string _dbleMax1;
        private ContentSelectorProperty _dbleMax2Selector;
        private string _dbleMax2;
        private BoolProperty _dbleEdit1Selector;
        private bool _dbleEdit1;

        private BoolProperty _dbleEdit2Selector;
        private bool _dbleEdit2;
        
        private ICommand _removeAlarmCommand;

        private ViewModelListChangedHandler _viewModelListChanged;
        /// <summary>
        /// Starts as an empty delegate, so it can be invoked without a null check even with no
        /// subscribers.
        /// </summary>
        private EventHandler _changedHandler = delegate { };
        #endregion
        #region function

        private string _functionVariableValue;
        private string _functionValue;
        private bool _functionBitValue;
        private string _functionMin;
        private string _functionMax;
        #endregion
        #endregion

        #region ctor

        /// <summary>
        /// Order matters here: _presenterMessages must exist before other code can run Valid,
        /// _pages before OnPagesListChanged, and the display configuration before the initial
        /// page-selection event is published.
        /// </summary>
        public DisplayEditorPresenter()
        {
            // Takes the functional level from the current project's management level at
            // construction time only.
            CurrentFunctionalLevel = SoMachineBasicContext.Instance.CurrentProject.ManagementLevel;

            _validatorManager = DisplayValidatorManager.Instance;
            _validatorManager.PropertyChanged += _validatorManager_PropertyChanged;
            _presenterMessages = new List<DisplayMessage>();
            // Registers this presenter with the singleton so its messages take part in the shared
            // message list.
            DisplayValidatorManager.Instance.AddValidator(this, true);
            #region prop
            _scale = 1;
            _pages = new ObservableCollection<DisplayPage>();
            GeneralParameters = new DisplayGeneralParameterViewModel();
            UserLabelsManager = UserLabelManagerViewModel.Instance;
            // Loads user labels from the current project's display user-label configuration into
            // the shared label manager.
            UserLabelsManager.LoadModel(SoMachineBasicContext.Instance.CurrentProject.DisplayUserLabelsConfiguration);
            PresenterHelper.Suscribe<UserLabelLanguageRenamingRequested, UserLabelLanguageRenamingRequestedEventArgs>(OnUserLabelLanguageNameChanged, ThreadOption.UIThread);

            // Subscribed after GeneralParameters is created, because the static field is replaced
            // in the constructor.
            GeneralParameters.Changed += _generalParameters_Changed;
            #endregion
           
            PresenterHelper.Suscribe<SelectedPageChangeEvent, SelectedPageChangeEventArgs>(OnSelectedPageChanged, ThreadOption.UIThread);
            PresenterHelper.Suscribe<CommandEvent, CommandEventArgs>(OnCommandExecute, ThreadOption.UIThread);
            PresenterHelper.Suscribe<TranslationsImportExportRequested, TranslationsImportExportRequestedEventArgs>(OnTranslationsImportExportRequested, ThreadOption.UIThread);

            #region oncreate
            // Called only after _pages has been created above.
            OnPagesListChanged();
            PresenterHelper.Suscribe<PageRenamedEvent, PageRenamedEventArgs>(OnPageNameChanged, ThreadOption.UIThread);
            #region memory bit and words
            // Bit and word allocations share one handler, which refreshes the general parameters.
            SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MemoryBitsMemoryAllocation.PropertyChanged += MemoryAllocationChanged;
            SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MemoryWordsMemoryAllocation.PropertyChanged += MemoryAllocationChanged;
            #endregion
            SoMachineBasicContext.Instance.CurrentProject.NewProjectLoading += OnProjectOnNewProjectLoading;

            SoMachineBasicContext.Instance.CurrentProject.NewProjectLoaded += OnProjectOnNewProjectLoaded;

            SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.PropertyChanged += HandlerPlcPropertyChanged;
            // Creates an empty KP_Application when the project has none, so later display code
            // finds a configuration.
            if (SoMachineBasicContext.Instance.CurrentProject.DisplayConfiguration == null)
                SoMachineBasicContext.Instance.CurrentProject.DisplayConfiguration= new KP_Application();
            // Publishes an initial selection for the operating application; this presenter's own
            // OnSelectedPageChanged subscription above may receive it.
            var eventArgs = new SelectedPageChangeEventArgs(ApplicationOwnerType.OPERATING_APP);
            PresenterHelper.Publish<SelectedPageChangeEvent, SelectedPageChangeEventArgs>(eventArgs);
            #endregion

            #region dialogBox Relations

            // Presenter hooks for the dialog-related properties of the project and the application
            // context.
            CurrentProject.PropertyChanged += CurrentProjectOnPropertyChanged;
            ApplicationContext.PropertyChanged += ApplicationContextOnPropertyChanged;
            #endregion
            #region multi language support
            PresenterHelper.Suscribe<MultilingualSupportEnabledChanged, MultilingualSupportEnabledChangedEventArgs>(OnMultilingualSupportEnabledChanged, ThreadOption.UIThread);
            #endregion
        }

        #endregion

        #region command Function

        /// <summary>
        /// Builds the window on the first call only. Later calls return the cached window and
        /// ignore title, button and dialogType. The window is centred on and owned by the
        /// application's main window, with a fixed width of 400, no resizing, and content sizing in
        /// both directions.
        /// </summary>
        private static DialogWindow GetDialogWindow(string title, DialogWindow.Button button, string dialogType)
        {
            if (assistantWindows != null)
                return assistantWindows;
            assistantWindows = new DialogWindow(title, button)
            {
                DialogType = dialogType,
                Width = 400,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = System.Windows.Application.Current.MainWindow,
                SizeToContent = SizeToContent.WidthAndHeight
            };
            return assistantWindows;
        }

        #endregion

        #region command helper
        /// <summary>
        /// Ignores notifications whose sender is not a MemoryAllocation, and refreshes general
        /// parameters only when the static instance exists.
        /// </summary>
        private void MemoryAllocationChanged(object sender, PropertyChangedEventArgs e)
        {
            var news = sender as MemoryAllocation;
            if (news == null)
                return;
            if (GeneralParameters != null)
                    GeneralParameters.Refresh();
             
        }
        /// <summary>
        /// Grid-based pages refresh their own grid. With no page selected, or a GraphTemplate page,
        /// three value properties are re-raised instead. Any other page type gets no refresh.
        /// </summary>
        private void RefreshSelectedPage()
        {
            var nextpage = SelectedPage as IGridTemplate;
            if (nextpage != null)
            {
                nextpage.RefreshGrid();
            }
            else if (SelectedPage == null || SelectedPage is GraphTemplate)
            {
                // Queued on the dispatcher at Normal priority, so the notifications run after the
                // current UI work rather than immediately.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => RaisePropertyChanged("VariableMonitoredValue")));
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => RaisePropertyChanged("FunctionVariableValue")));
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => RaisePropertyChanged("FunctionValue")));
            }
        }
        #endregion
    }
}
