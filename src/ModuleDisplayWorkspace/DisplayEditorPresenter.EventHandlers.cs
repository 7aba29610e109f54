/*
 * Event handlers for the display editor presenter. They build the fixed set of setup-application
 * pages and keep the presenter in step with project, PLC and general-parameter changes. They also
 * turn selection and command notifications from other display modules into a selected page and a
 * current view type. The page list _pages, the _kpApplication zone fields, SelectedPage and
 * CurrentDisplayViewType are shared by these handlers. OnProjectOnNewProjectLoaded wires the PLC
 * and project PropertyChanged subscriptions, and the ManagementLevel and hardware handlers only
 * run once a project has been loaded that way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input;
using Microsoft.Win32;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    public partial class DisplayEditorPresenter : DisplayControllerBase<IDisplayEditorView>, IDisplayValidator, IDataErrorInfo
    {
        /// <summary>
        /// Threshold compared against the integer value of the project's management level; only at
        /// or above it does a level change convert the display application and refresh dependent
        /// properties.
        /// </summary>
        private const int MinimumDisplayFunctionalLevel = 12;

        #region public functions & methods and properties

        #region ViewModelListChanged

        public delegate void ViewModelListChangedHandler(object sender, ViewModelListChangedEventArgs pargs);
        /// <summary>
        /// The accessors only forward subscriptions to the _viewModelListChanged delegate field;
        /// the event is raised wherever that field is invoked, and it holds null while nobody is
        /// subscribed.
        /// </summary>
        public event ViewModelListChangedHandler ViewModelListChanged
        {
            add { _viewModelListChanged += value; }
            remove { _viewModelListChanged -= value; }
        }
        #endregion

        #endregion public functions & methods and properties


        #region Private Methods
        //-------------------------------------------------------

        private void CreateSetupApp()
        {
            // Pages are added in this fixed sequence, and every call passes false as the second
            // AddPage argument except the alarm visualisation page, which passes true.
            try
            {
                // The home page and date/time page instances are kept in fields so that
                // _generalParameters_Changed can push the operating home page and date/time
                // formats into them later.
                AddPage(_homePage = new HomePage(), false);
                AddPage(new InformationPage(), false);

                AddPage(new PwdPage(), false);
                AddPage(new EditWordDecPage(), false);
                AddPage(new EditWordHexPage(), false);
                AddPage(new EditDWordDecPage(), false);
                AddPage(new EditDWordHexPage(), false);
                AddPage(new EditMemBitPage(), false);
                AddPage(new EditIOBitPage(), false);
                AddPage(_dateTimePage = new DateTimePage(), false);
                AddPage(new EditIPPage(), false);
                AddPage(new ConfirmationPage(), false);
                AddPage(new SetupAppPage(), false);
                AddPage(new CtrlInfosPage(), false);
                AddPage(new CtrlSetupPage(), false);
                AddPage(new SerialConfPage(), false);
                AddPage(new EthConfPage(), false);
                AddPage(new DisplaySetupPage(), false);
                AddPage(new ContrastPage(), false);
                AddPage(new StandByPage(), false);
                AddPage(new CtrlStatePage(), false);
                AddPage(new CtrlStatusPage(), false);
                AddPage(new AlarmMenuPage(), false);

                // If the setup application is rebuilt, the previous monitor page's handler is
                // detached first; otherwise the discarded page could still write its zone into
                // _kpApplication.MonitoringZone and stay referenced by the subscription.
                if (_monitorPage != null)
                {
                    _monitorPage.MonitorZoneChangedEvent -= _monitorPage_MonitorZoneChangedEvent;
                }
                _monitorPage = new MonitorSetupPage();
                _monitorPage.MonitorZoneChangedEvent += _monitorPage_MonitorZoneChangedEvent;
                AddPage(_monitorPage, false);
                AddPage(new SelectObjectTypePage(), false);
                AddPage(new SelectMemoryAddressPage(), false);
                AddPage(new SelectIOAddressPage(), false);

                AddPage(new TransfertInfo(), false);

                // Same detach-then-replace pattern as the monitor page, so only the newest alarm
                // visualisation page feeds _kpApplication.AlarmZone.
                if (_alarmVisuPage != null)
                {
                    _alarmVisuPage.AlarmZoneChangedEvent -= _alarmVisuPage_AlarmZoneChangedEvent;
                }

                _alarmVisuPage = new AlarmVizuPage();
                _alarmVisuPage.AlarmZoneChangedEvent += _alarmVisuPage_AlarmZoneChangedEvent;
                AddPage(_alarmVisuPage, true);

                if (_alarmHistoryPage != null)
                {
                    _alarmHistoryPage.AlarmZoneChangedEvent -= _alarmHistoryPage_AlarmZoneChangedEvent;

                    // Before the old history page is replaced, its ScrollPanelViewModel elements
                    // are disposed; elements of any other type on that page are left as they are.
                    for (int i = 0; i < _alarmHistoryPage.CountElements; i++)
                    {
                        if (_alarmHistoryPage.Elements[i] is ScrollPanelViewModel)
                        {
                            var element = _alarmHistoryPage.Elements[i] as ScrollPanelViewModel;
                            element.Dispose();
                        }
                    }
                }

                _alarmHistoryPage = new AlarmHistoryPage();
                _alarmHistoryPage.AlarmZoneChangedEvent += _alarmHistoryPage_AlarmZoneChangedEvent;
                AddPage(_alarmHistoryPage, false);

                AddPage(new EditParamPage(), false);
                AddPage(new EditStrPage(), false);

                //User Label
                AddPage(new LanguagePage(), false);

                AddPage(new AlarmResetPage(), false);

                // Change notifications are raised once, after all pages are added, so listeners
                // see the completed list rather than each intermediate addition.
                RaisePropertyChanged(PagesPropertyName);
                OnPagesListChanged();
            }
            catch (Exception ex)
            {
                // Any exception is only written to the console: pages already added stay in the
                // list, and PagesPropertyName and OnPagesListChanged are not raised for that call.
                Console.WriteLine("Exception Message:{0}{2}Stack Trace:{1}", ex.Message, ex.StackTrace, Environment.NewLine);
            }
        }

        /// <summary>
        /// KL de changement de locking: permet de mettre a jour les boutons:
        ///     application driver.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">info propriete.</param>
        void ApplicationContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // string.Compare is case-sensitive and returns 0 only for an exact match, so only the
            // "IsConnected" property affects the combined lock/connection state.
            if( string.Compare( e.PropertyName, "IsConnected" ) == 0 )
            {
                RaisePropertyChanged("IsLockedOrConnected");
            }
        }

        /// <summary>
        /// Handler called if a management level change occured
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">property changed event handler</param>
        void CurrentProjectOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Password locking and the application connection both feed the same
            // IsLockedOrConnected notification, so either change re-evaluates it.
            if (e.PropertyName == "IsPasswordLocked")
            {
                RaisePropertyChanged("IsLockedOrConnected");
            }
            else
            {
                if (e.PropertyName == "ManagementLevel")
                {
                    // Senders that are not a ProjectDescriptor are ignored, leaving
                    // CurrentFunctionalLevel unchanged.
                    ProjectDescriptor proj = sender as ProjectDescriptor;
                    if (proj != null)
                    {
                        JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel.ManagementLevel oldDevel = CurrentFunctionalLevel;
                        JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel.ManagementLevel newLevel = proj.ManagementLevel;
                        // The new level is stored even when it is below the minimum; only the
                        // refresh and conversion below depend on it. For example, a level whose
                        // integer value is 11 is stored but nothing else happens, while 12 or more
                        // runs the whole block.
                        CurrentFunctionalLevel = newLevel;
                        if ((int)CurrentFunctionalLevel >= MinimumDisplayFunctionalLevel)
                        {
                            RaisePropertyChanged("DateFormat");
                            RaisePropertyChanged("TimeFormat");
                            RaisePropertyChanged("Password");
                            RaisePropertyChanged("IsSetupAppProtected");
                            RaisePropertyChanged("OperatingApplicationHomePage");
                            // Message-list updates for this presenter are switched off while the
                            // application is converted from the old level to the new one and the
                            // view is reset, then switched back on and rebuilt once with
                            // UpdateMessageList.
                            DisplayValidatorManager.Instance.DisableUpdateMessageList(this);
                            ConvertDisplayApplication(oldDevel, newLevel);
                            CurrentDisplayViewType = DisplayViewType.DisplayViewGenerParam;
                            DisplayValidatorManager.Instance.EnableUpdateMessageList(this);
                            DisplayValidatorManager.Instance.UpdateMessageList();
                            OnPagesListChanged();
                        }
                    }
                }
            }
        }
        #endregion private Methods


        /// <summary>
        /// Subscribes to the loaded project's PLC and project property changes, which drive
        /// HandlerPlcPropertyChanged and CurrentProjectOnPropertyChanged.
        /// </summary>
        private void OnProjectOnNewProjectLoaded(object s, JaldeMex.Automation.SoMachineBasic.Entities.Events.ProjectLoadedEventArgs e)
        {
            Entities.SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.PropertyChanged += HandlerPlcPropertyChanged;
            CurrentProject.PropertyChanged += CurrentProjectOnPropertyChanged;
        }

        private void HandlerPlcPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only changes to CPU, cartridges, extensions or power trigger IO revalidation; every
            // other property name returns immediately.
            switch (propertyChangedEventArgs.PropertyName)
            {
                case "Cpu":
                case "Cartridge1":
                case "Cartridge2":
                case "Extensions":
                case "Power":
                    // ValidateIoElements reports whether any element was changed, and the selected
                    // page is redrawn only in that case.
                    bool changed = DisplayValidatorManager.Instance.ValidateIoElements();
                    if (changed)
                        RefreshSelectedPage();
                    break;
                default:
                    return;
            }
        }


        /// <summary>
        /// Each zone handler copies the zone reported by its page into the matching _kpApplication
        /// field, keeping the application model in step with the page.
        /// </summary>
        private void _monitorPage_MonitorZoneChangedEvent(Entities.Display.NavigationStuffActionFile.KP_Zone monitoringZone)
        {
            _kpApplication.MonitoringZone = monitoringZone;
        }

        private void _alarmVisuPage_AlarmZoneChangedEvent(Entities.Display.NavigationStuffActionFile.KP_Zone alarmZone)
        {
            _kpApplication.AlarmZone = alarmZone;
        }

        private void _alarmHistoryPage_AlarmZoneChangedEvent(Entities.Display.NavigationStuffActionFile.KP_Zone alarmZone)
        {
            _kpApplication.AlarmHistoryZone = alarmZone;
        }

        void _generalParameters_Changed(object sender, PropertyChangedEventArgs e)
        {
            // A null argument is ignored; otherwise at most one branch runs, chosen by the changed
            // property name.
            if (null != e)
            {
                if (@"OperatingAppHomePage" == e.PropertyName
                    && null != _homePage)
                {
                    // The home page takes the new operating home page, saves it to its model, and
                    // then Valid() runs so validation sees the saved value.
                    _homePage.OperatingApplicationHomePage = DisplayGeneralParameterViewModel.OperatingApplicationHomePage;
                    _homePage.SaveToModel();
                    Valid();
                }
                else if (@"IsSetupAppProtected" == e.PropertyName)
                {
                    //360746
                    SECursor.OverrideCursor = Cursors.Wait;
                    foreach (DisplayPage page in _pages)
                    {
                        // Only the four pages whose names match these setup page names follow the
                        // IsSetupAppProtected flag; all other pages keep their own protection
                        // setting.
                        if (page.PageName.Equals(CtrlSetupPage.SetupAppPageName) ||
                            page.PageName.Equals(CtrlStatePage.SetupAppPageName) ||
                            page.PageName.Equals(MonitorSetupPage.SetupAppPageName) ||
                            page.PageName.Equals(AlarmResetPage.SetupAppPageName))
                        {
                            page.IsPasswordProtected = GeneralParameters.IsSetupAppProtected;
                        }
                    }
                    SECursor.OverrideCursor = null;
                    //360746
                }
                else if (@"Password" == e.PropertyName)
                {
                    //360746
                    SECursor.OverrideCursor = Cursors.Wait;
                    foreach (DisplayPage page in _pages)
                    {
                        // Every page in the list receives the same general password.
                        page.Password = GeneralParameters.Password;
                    }
                    SECursor.OverrideCursor = null;
                    //360746
                }
                else if (@"DateFormat" == e.PropertyName
                    && null != _dateTimePage)
                {
                    //360746
                    SECursor.OverrideCursor = Cursors.Wait;
                    // The date/time page is reorganised with the new date format and null for the
                    // time, then every page is saved back to its model.
                    _dateTimePage.Organization(GeneralParameters.DateFormat, null);
                    foreach (DisplayPage page in _pages)
                    {
                        page.SaveToModel(null, null);
                    }
                    SECursor.OverrideCursor = null;
                    //360746
                }
                else if (@"TimeFormat" == e.PropertyName
                    && null != _dateTimePage)
                {
                    //360746
                    SECursor.OverrideCursor = Cursors.Wait;
                    // Mirror of the DateFormat branch: the new time format is passed with null for
                    // the date, and all pages are saved again.
                    _dateTimePage.Organization(null, GeneralParameters.TimeFormat);
                    foreach (DisplayPage page in _pages)
                    {
                        page.SaveToModel(null, null);
                    }
                    SECursor.OverrideCursor = null;
                    //360746
                }
            }
        }

        #region Use of Common Displays Elements

        /// <summary>
        /// Handle notification for a change in selected page externaly provided
        /// </summary>
        /// <param name="e">returns a page instance with the required type  </param>
        private void OnSelectedPageChanged(Events.Display.SelectedPageChangeEventArgs e)
        {
            // Null arguments and notifications sent by this presenter itself are ignored, so a
            // selection made here does not loop back.
            if (e == null  //Bad Argument
                || e.Sender == this)   //All Ready in Selection
                return;
            // A null page means no page is selected: selection and the selected language are
            // cleared and the view is chosen from the owner type alone.
            if (e.Page == null)
            {
                SelectedPage = null;
                UserLabelsManager.SelectedLanguage = null;
                switch (e.Type)
                {
                    case ApplicationOwnerType.LogicalOwner:
                        CurrentDisplayViewType = DisplayViewType.DisplayViewGenerParam;
                        break;
                    case ApplicationOwnerType.GlobalRangeOwner:
                        // Global and application range owners load the matching event type before
                        // switching to the event view.
                        GetCurrentEvent(EventType.Global);
                        CurrentDisplayViewType = DisplayViewType.DisplayViewEvent;
                        break;
                    case ApplicationOwnerType.ApplicationRangeOwner:
                        GetCurrentEvent(EventType.Local);
                        CurrentDisplayViewType = DisplayViewType.DisplayViewEvent;
                        break;
                    case ApplicationOwnerType.UnknowOwner:
                        CurrentDisplayViewType = DisplayViewType.DisplayViewApplication;
                        break;
                    case ApplicationOwnerType.UserLabelEditor:
                        CurrentDisplayViewType = DisplayViewType.DisplayViewUserLabelsList;
                        break;
                    case ApplicationOwnerType.UserLabelCSVImport:
                        CurrentDisplayViewType = DisplayViewType.DisplayViewUserLabelsCSV;
                        // Casts the sender to DisplayPageListPresenter to read the language of its
                        // selected item; a sender of another type throws InvalidCastException
                        // here.
                        UserLabelsManager.SelectedLanguage = ((DisplayPageListPresenter)e.Sender).SelectedItem.Language;
                        break;
                    default:
                        CurrentDisplayViewType = DisplayViewType.DisplayViewNothing;
                        break;
                }
            }
            else if (_pages.Contains(e.Page))
            {
                // Editable pages are selected and shown in a view chosen by owner type; read-only
                // pages are selected but show no editing view.
                if (!e.Page.IsReadOnly)
                {
                    SelectedPage = e.Page;
                    switch (e.Type)
                    {
                        case ApplicationOwnerType.PageRangeOwner:
                            // Page range owners call InitItems before switching to the page view,
                            // scroll panel owners call it after switching, and
                            // ApplicationLocalRangeOwner switches to the page view without calling
                            // it.
                            InitItems();
                            CurrentDisplayViewType = DisplayViewType.DisplayViewPage;
                            break;
                        case ApplicationOwnerType.ApplicationLocalRangeOwner:
                            CurrentDisplayViewType = DisplayViewType.DisplayViewPage;
                            break;
                        case ApplicationOwnerType.ScrollPanelRangeOwner:
                            CurrentDisplayViewType = DisplayViewType.DisplayViewScrollPanel;
                            InitItems();
                            break;
                        case ApplicationOwnerType.MonitoringOwner:
                            // Each event owner type loads its own event kind (monitor, press, data
                            // push, transfer start, global or local) and then shows the event
                            // view.
                            GetCurrentEvent(EventType.Monitor);
                            CurrentDisplayViewType = DisplayViewType.DisplayViewEvent;
                            break;
                        case ApplicationOwnerType.PressOwner:
                            GetCurrentEvent(EventType.Press);
                            CurrentDisplayViewType = DisplayViewType.DisplayViewEvent;
                            break;
                        case ApplicationOwnerType.PushOwner:
                            GetCurrentEvent(EventType.DataPush);
                            CurrentDisplayViewType = DisplayViewType.DisplayViewEvent;
                            break;
                        case ApplicationOwnerType.TransferStartOwner:
                            GetCurrentEvent(EventType.TransferStart);
                            CurrentDisplayViewType = DisplayViewType.DisplayViewEvent;
                            break;
                        case ApplicationOwnerType.GlobalRangeOwner:
                            GetCurrentEvent(EventType.Global);
                            CurrentDisplayViewType = DisplayViewType.DisplayViewEvent;
                            break;
                        case ApplicationOwnerType.ApplicationRangeOwner:
                            GetCurrentEvent(EventType.Local);
                            CurrentDisplayViewType = DisplayViewType.DisplayViewEvent;
                            break;
                        default:
                            // Any other owner type with a page shows no view, while the page still
                            // stays selected.
                            CurrentDisplayViewType = DisplayViewType.DisplayViewNothing;
                            break;
                    }
                }
                else
                {
                    SelectedPage = e.Page;
                    CurrentDisplayViewType = DisplayViewType.DisplayViewNothing;
                }
            }
        }

        /// <summary>
        /// Handle notification for a command
        /// </summary>
        /// <param name="e">returns an indication about the command </param>
        private void OnCommandExecute(Events.Display.CommandEventArgs e)
        {
            // Same guard as for selection changes: null arguments and commands sent by this
            // presenter itself are ignored.
            if (null == e
                || this == e.Sender)
            {
                return;
            }
            // Command types not listed in the switch are ignored without any effect.
            switch (e.CommandType)
            {
                case SharedCommandType.AddPageCommand:
                    CommandAddPage();
                    break;
                case SharedCommandType.DeletePageCommand:
                    CommandRemovePage();
                    break;
                case SharedCommandType.RefreshCommand:
                    // A refresh command only re-raises the page-list change, without rebuilding
                    // any pages.
                    OnPagesListChanged();
                    break;
                //360746
                case SharedCommandType.SetupAppCommand:
                    // The setup command shows the general parameters view, clears page and element
                    // selection, and puts GeneralParameters in the property panel.
                    CurrentDisplayViewType = DisplayViewType.DisplayViewGenerParam;
                    SelectedPage = null;
                    SelectedElement = null;
                    SelectedProperties = GeneralParameters;
                    break;
                //360746
                case SharedCommandType.ExportPageCommand:
                    // Export and import are delegated to ExportPage and ImportPage.
                    ExportPage();
                    break;
                case SharedCommandType.ImportPageCommand:
                    ImportPage();
                    break;
            }
        }

        #endregion

    }
}
