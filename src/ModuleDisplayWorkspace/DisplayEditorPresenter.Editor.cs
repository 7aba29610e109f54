/*
 * Holds the display editor presenter's editing state and mouse-driven graphics editing: zoom and
 * label settings, the selected page, element and property object, adding, moving and resizing
 * objects, adding and removing pages with their dialogs, reloading on project change, reacting to
 * page renames, and exporting a page. Selecting a page resets every monitored-variable and
 * double-value field and re-raises their notifications. Selecting an element feeds the property
 * grid through SelectedProperties. On a project change the old pages and general parameters are
 * torn down and rebuilt from the project's display configuration via LoadFromModel before
 * validator message updates are enabled again. Page list changes go through OnPagesListChanged,
 * which refreshes navigation destinations, the filtered page list and the default home page, then
 * publishes the list.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Collections;
using System.Data;
using System.Windows;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MessageDeviceLevelKind = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.DeviceMessageLevel;
using Microsoft.Win32;

using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Extensions;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.Display;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Display;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Graphics;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    /// <summary>
    /// Presenter associated to Display Editor main window
    /// </summary>
    public partial class DisplayEditorPresenter : DisplayControllerBase<IDisplayEditorView>, IDisplayValidator, IDataErrorInfo
    {
        #region Editor settings

        /// <summary>
        /// Notifies only on an actual change. The value is driven by the multilingual-support event
        /// handler further down.
        /// </summary>
        public bool IsLabel
        {
            get
            {
                return _isLabel;
            }
            set
            {
                if (_isLabel != value)
                {
                    _isLabel = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsLabel"));
                }
            }
        }

        /// <summary>
        /// Gets the user labels.
        /// </summary>
        public List<KeyValuePair<string, string>> UserLabelsValues
        {
            get
            {
                // Read from the shared user label manager on every access.
                return UserLabelManagerViewModel.Instance.CurrentLanguagePairs;
            }
        }

        public int DisplayWidth
        {
            get { return DisplaySettings.DisplayWidth; }
        }

        public int DisplayHeight
        {
            get { return DisplaySettings.DisplayHeight; }
        }

        public ObservableCollection<int> Zooms
        {
            get
            {
                // A new collection holding the zoom factors 1, 2 and 4 is built on every read.
                return new ObservableCollection<int>() { 1, 2, 4 };
            }
        }

        public int Scale
        {
            get
            {
                return _scale;
            }
            // The notification is raised on every assignment, even when the value is the same.
            set
            {
                _scale = value;
                RaisePropertyChanged(ScalePropertyName);
            }
        }

        #endregion

        #region Properties


        public DisplayPage SelectedPage
        {
            get { return _selectedPage; }
            // Choosing a different page clears the element selection first. Reassigning the same
            // page keeps the element but still resets every field below. The page itself becomes
            // the property-grid object.
            set
            {
                if (value != _selectedPage)
                    this.SelectedElement = null;
                _selectedPage = value;
                SelectedProperties = value;

                RaisePropertyChanged("SelectedPage");
                RaisePropertyChanged("Title");
                RaisePropertyChanged("IsPasswordProtected");
                RaisePropertyChanged("HelpText");
                RaisePropertyChanged("ItemsProperty");
                RaisePropertyChanged("CurrentEvent");
                // The Alarms notification is raised only for the page named "D#AlmV".
                if (null != _selectedPage && "D#AlmV" == _selectedPage.PageName)
                    RaisePropertyChanged("Alarms");
                // The backing fields are reset directly, without going through their setters. That
                // is why each one needs the explicit notification raised after it.
                _variableMonitoredProperty = null;
                _variableMonitoredValue = string.Empty;
                _variableMonitoredUnitProperty = null;
                _variableMonitoredUnit = string.Empty;
                _variableMonitoredMinProperty = null;
                _variableMonitoredMin = string.Empty;
                _variableMonitoredMaxProperty = null;
                _variableMonitoredMax = string.Empty;
                _editMonitoredVariable = false;
                _editVariableMonitoredProperty = null;
                this.ClearFunctionUi();
                RaisePropertyChanged("VariableMonitoredProperty");
                RaisePropertyChanged("VariableMonitoredValue");
                RaisePropertyChanged("VariableMonitoredUnit");
                RaisePropertyChanged("VariableMonitoredMinProperty");
                RaisePropertyChanged("VariableMonitoredMin");
                RaisePropertyChanged("VariableMonitoredMaxProperty");
                RaisePropertyChanged("VariableMonitoredMax");
                RaisePropertyChanged("EditVariableMonitored");
                RaisePropertyChanged("Edit");
                RaisePropertyChanged("FunctionVariableValue");
                // multiple
                _dbleValue1Selector = null;
                _dbleValue1 = string.Empty;
                _dbleValue2Selector = null;
                _dbleValue2 = string.Empty;
                _dbleUnit1Selector = null;
                _dbleUnit1 = string.Empty;
                _dbleUnit2Selector = null;
                _dbleUnit2 = string.Empty;
                _dbleMin1Selector = null;
                _dbleMin1 = string.Empty;
                _dbleMin2Selector = null;
                _dbleMin2 = string.Empty;
                _dbleMax1Selector = null;
                _dbleMax1 = string.Empty;
                _dbleMax2Selector = null;
                _dbleMax2 = string.Empty;
                _dbleEdit1Selector = null;
                _dbleEdit1 = false;
                _dbleEdit2Selector = null;
                _dbleEdit2 = false;
                RaisePropertyChanged("DbleValue1Selector");
                RaisePropertyChanged("DbleValue1");
                RaisePropertyChanged("DbleValue2Selector");
                RaisePropertyChanged("DbleValue2");
                RaisePropertyChanged("DbleUnit1Selector");
                RaisePropertyChanged("DbleUnit1");
                RaisePropertyChanged("DbleUnit2Selector");
                RaisePropertyChanged("DbleUnit2");
                RaisePropertyChanged("DbleMin1Selector");
                RaisePropertyChanged("DbleMin1");
                RaisePropertyChanged("DbleMin2Selector");
                RaisePropertyChanged("DbleMin2");
                RaisePropertyChanged("DbleMax1Selector");
                RaisePropertyChanged("DbleMax1");
                RaisePropertyChanged("DbleMax2Selector");
                RaisePropertyChanged("DbleMax2");
                RaisePropertyChanged("DbleEdit1Selector");
                RaisePropertyChanged("DbleEdit1");
                RaisePropertyChanged("DbleEdit2Selector");
                RaisePropertyChanged("DbleEdit2");
                // The element-list listeners and the editor enabled state are refreshed last,
                // after all fields are cleared.
                OnViewModelListChanged();
                RaisePropertyChanged("EnabledEditor");
            }
        }

        public DisplayGraphicsBaseViewModel SelectedProperties
        {
            get
            {
                return _selectedProperties;
            }
            set
            {
                _selectedProperties = value;
                // IsPropertiesLoading is true only while the two notifications below are raised.
                IsPropertiesLoading = true;
                RaisePropertyChanged("SelectedProperties");
                RaisePropertyChanged("IsPropertiesEnabled");
                IsPropertiesLoading = false;
            }
        }
        public bool IsPropertiesLoading { get; set; }

        public bool IsPropertiesEnabled
        {
            // There is nothing to edit without a property object. With no page selected,
            // properties stay enabled. A read-only page disables them.
            get
            {
                if (_selectedProperties == null) return false;
                if (_selectedPage == null) return true;
                return !_selectedPage.IsReadOnly;
            }
        }

        public ToolsType SelectedToolType
        {
            get { return _selectedToolType; }
            set
            {
                _selectedToolType = value;
                RaisePropertyChanged("SelectedToolType");
            }
        }

        public DisplayBaseView SelectedElement
        {
            get { return _selectedElement; }
            // The old element loses its selected flag and the new one gains it. The property grid
            // then shows the new element's view model, or nothing when the value is null.
            private set
            {
                if (_selectedElement != null) _selectedElement.IsSelected = false;
                _selectedElement = value;
                if (_selectedElement != null) _selectedElement.IsSelected = true;
                RaisePropertyChanged("SelectedElement");
                this.SelectedProperties = value == null ? null : value.ViewModel;
            }
        }

        public bool EnabledEditor
        {
            get { return !(null == this.SelectedPage); }
        }

        public DisplayViewType CurrentDisplayViewType
        {
            get { return _currentDisplayViewType; }
            set { _currentDisplayViewType = value; RaisePropertyChanged("CurrentDisplayViewType"); }
        }

        #endregion

        #region Events handling

        private void OnProjectOnNewProjectLoading(object s, ProjectLoadedEventArgs e)
        {
            // Loading a new project resets the display status to None.
            base.ApplicationContext.DisplayStatus = DeviceMessageLevel.None;
        }

        /// <summary>
        /// Public entry that forwards to the protected project-changed handler.
        /// </summary>
        public void AlmostOnCurrentProjectChanged(object sender, EventArgs args)
        {
            this.OnCurrentProjectChanged(sender, args);
        }

        /// <summary>
        /// Only a ProjectDescriptor sender triggers the rebuild. Validator message updates stay
        /// disabled until the rebuild ends, so pages added in between do not refresh the message
        /// list.
        /// </summary>
        protected override void OnCurrentProjectChanged(object sender, EventArgs args)
        {
            base.OnCurrentProjectChanged(sender, args);
            if (sender is ProjectDescriptor)
            {
                DisplayValidatorManager.Instance.DisableUpdateMessageList(this);
                CurrentFunctionalLevel = (sender as ProjectDescriptor).ManagementLevel;
                _kpApplication = (sender as ProjectDescriptor).DisplayConfiguration;

                _kpApplication.ClearAllSerializer(); // Empty the display configuration file to take into account pages added without using the Display.
                // The new application is loaded from _kpApplication before its actions, pages and
                // screen file are replaced by empty ones. LoadFromModel later reads from this
                // application, while the rebuilt pages attach to the emptied _kpApplication.
                KP_Application application = new KP_Application();
                application.Load(_kpApplication);
                _kpApplication.Actions = new ObservableCollection<KP_Action>();
                _kpApplication.Pages = new ObservableCollection<KP_Page>();
                _kpApplication.ScreenDefinitionFile = new JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile.ScreenFile();
                DateSystemViewModel.Flush();
                NavigationViewModel.Flush();
                // The handler is detached before Dispose so the old general parameters stop
                // calling into the presenter.
                GeneralParameters.Changed -= new DisplayBaseViewModel.ChangedEventHandler(_generalParameters_Changed);
                GeneralParameters.Dispose();
                // Clearing the selection first also clears the element and the monitored fields.
                SelectedPage = null;
                int idx;
                int nbPages = _pages.Count;
                // Pages are removed from last to first so the indices stay valid. None of these
                // removals validates, disposes or publishes.
                for (idx = nbPages - 1; idx >= 0; idx--)
                {
                    RemovePage(_pages[idx], false, false, false);
                }
                _pages.Clear();
                NavigationViewModel.SetAvailableDestinations(_pages);
                // New general parameters get the empty page list, the emptied model and the change
                // handler before any page is added.
                GeneralParameters = new DisplayGeneralParameterViewModel();
                GeneralParameters.SetPagesList(_pages);
                GeneralParameters.SetModel(_kpApplication);
                GeneralParameters.Changed += new DisplayBaseViewModel.ChangedEventHandler(_generalParameters_Changed);
                DisplayValidatorManager.Instance.CleanValidator();
                // The setup application is created before the project's pages are loaded from the
                // model.
                CreateSetupApp();
                LoadFromModel(application);
                UserLabelsManager.Update(SoMachineBasicContext.Instance.CurrentProject.DisplayUserLabelsConfiguration);//Update the userlabel config with that is into the project file
                // Updates are re-enabled, then the message list is refreshed once for the whole
                // rebuilt project.
                DisplayValidatorManager.Instance.EnableUpdateMessageList(this);
                DisplayValidatorManager.Instance.UpdateMessageList();
                RaisePropertyChanged("DateFormat");
                RaisePropertyChanged("TimeFormat");
                RaisePropertyChanged("Password");
                RaisePropertyChanged("IsSetupAppProtected");
                RaisePropertyChanged("OperatingApplicationHomePage");
                RaisePropertyChanged("MultilingualSupportEnabled");
                // Listeners get the multilingual flag of the new general parameters, which also
                // sets IsLabel through OnMultilingualSupportEnabledChanged.
                PresenterHelper.Publish<MultilingualSupportEnabledChanged, MultilingualSupportEnabledChangedEventArgs>(new MultilingualSupportEnabledChangedEventArgs(GeneralParameters.MultilingualSupportEnabled));
            }
        }
        #endregion

        #region Display Layout management

        private void CommandAddPage()
        {
            // check if we can add a KP Page
            if (System.Linq.Enumerable.Count<DisplayPage>(_pages.Where(p => p.ApplicationOwner == ApplicationOwnerType.Operating)) >= SetupAppFirstPageIndex)
            {
                MessageDialogBox.ShowDialog(JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.dlgRemarkTitle, JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.dlgTooManyPage);
                return;
            }

            TemplateType? selectedTemplate = AskSelectTemplate();
            // user cancel, nothing to do
            if (selectedTemplate == null) return;

            // The new page gets a computed Id and, if needed, a default name, then is validated,
            // announced as ProjectPage and selected.
            DisplayPage page = TemplateFactory.CreateTemplate(selectedTemplate.Value);
            AddPage(page, true);
            RaisePropertyChanged(PagesPropertyName);
            OnPagesListChanged();
            SelectedPageChangeEventArgs args = new SelectedPageChangeEventArgs(page, ApplicationOwnerType.ProjectPage);
            PresenterHelper.Publish<SelectedPageChangeEvent, SelectedPageChangeEventArgs>(args);
            SelectedPage = page;
        }

        private void CommandRemovePage()
        {
            // Nothing happens without a selected page or when the user declines the deletion.
            if (null == _selectedPage) return;
            if (!ConfirmDisplayPageDeletion(_selectedPage)) return;
            // This is a full removal: validation, dispose, publishing, destination clearing and
            // home page update. The selection is cleared afterwards.
            RemovePage(_selectedPage, true, true, true);
            SelectedPage = null;
        }

        private bool ConfirmDisplayPageDeletion(DisplayPage p)
        {
            // A null page counts as confirmed.
            if (p == null) return true;
            string content = string.Format(CultureInfo.CurrentCulture, JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources.DisplayRemovePageConfirmation, p.PageName);
            // At level 5 or more, an extra warning is appended when the last page in the list has
            // a higher Id than the page being removed, since removal lowers the Ids of later
            // operating pages.
            if (Level5OrMore)
            {
                DisplayPage last = _pages.LastOrDefault();
                if (last.Id > p.Id)
                {
                    content = string.Format("{0}.{1}", content, JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources.DisplayRemovePageAdditionWarningFL5);
                }
            }
            DialogButtonResult result = MessageDialogBox.ShowDialog(JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.dlgRemarkTitle, content, DialogIcon.Question, DialogButtons.YesNo);
            return result == DialogButtonResult.Yes;
        }
        #endregion

        #region Template selection popup


        /// <summary>
        /// MouseDoubleClick event handling, close the popup and select as a dialog result the user double clicked item
        /// </summary>
        /// <param name="tt"></param>
        static void DoubleClickSelectionExecute(TemplateType tt)
        {
            // The template is stored in a static field, and setting DialogResult to true closes
            // the modal window opened by AskSelectTemplate.
            _doubleClickRoutine = tt;
            assistantWindows.DialogResult = true;
        }

        /// <summary>
        /// Ask the user to select a display template
        /// </summary>
        /// <returns>null if user cancel choice, the selected template type else</returns>
        private static TemplateType? AskSelectTemplate()
        {
            // A fresh selector view model is created for each call and backs the dialog's custom
            // content.
            DisplayTemplateSelectorViewModel viewModel = new DisplayTemplateSelectorViewModel();

            DialogInformation info = new DialogInformation();
            info.AddButtonItem(new DialogButtonItem() { Caption = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.lblOk, Result = DialogButtonResult.Ok });
            info.AddButtonItem(new DialogButtonItem() { Caption = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.lblCancel, Result = DialogButtonResult.Cancel });
            info.CustomContent = new DisplayTemplateSelectorUserControl() { DataContext = viewModel };
            info.Title = string.Format(JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.dlgSelectDisplayTemplateTitle);

            // A double-click passes the selector's current item to the static handler above.
            viewModel.MouseDoubleClickCommand = new RelayCommand(() => DoubleClickSelectionExecute(viewModel.SelectedItem));

            // The window is kept in a static field so the static double-click handler can close
            // it.
            assistantWindows = new DialogWindow(info);
            assistantWindows.Owner = System.Windows.Application.Current.MainWindow;
            assistantWindows.WindowStyle = System.Windows.WindowStyle.None;
            // The window is fixed at 400 by 360, borderless, not resizable and centered on the
            // main window.
            assistantWindows.Height = 360;
            assistantWindows.Width = 400;
            assistantWindows.ResizeMode = System.Windows.ResizeMode.NoResize;
            assistantWindows.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            assistantWindows.ShowDialog();

            // Only Ok or EnterPressed return the selected item. Any other result returns null,
            // which the caller treats as a cancel.
            if (assistantWindows.Result == DialogButtonResult.Ok || assistantWindows.Result == DialogButtonResult.EnterPressed)
                return viewModel.SelectedItem;
            return null;
        }
        #endregion //Template selection popup

        #region Graphics management

        public void Click(int x, int y)
        {
            // An object is added only on an editable page. Either way, the tool returns to Pointer
            // after every click.
            if (null != this.SelectedPage && !this.SelectedPage.IsReadOnly)
            {
                AddObject(x, y);
            }
            this.SelectedToolType = ToolsType.Pointer;
        }
        private void AddObject(int x, int y)
        {
            if (null == this.SelectedPage || this.SelectedPage.IsReadOnly) return;
            // With the Pointer tool nothing is added. Otherwise the selection is cleared and a 20
            // by 20 object is placed with its top-left corner at the click point. A null factory
            // result adds nothing.
            if (_selectedToolType != ToolsType.Pointer)
            {
                this.SelectedElement = null;
                DisplayGraphicsBaseViewModel viewModel = DisplayViewModelFactory.GetViewModel(_selectedToolType);
                if (viewModel != null)
                {
                    viewModel.Left = x;
                    viewModel.Top = y;
                    viewModel.Height = 20;
                    viewModel.Width = 20;
                    _selectedPage.AddElement(viewModel);
                    OnViewModelListChanged();
                }
            }
        }
        public void MoveObject(int dX, int dY)
        {
            if (null == this.SelectedPage || this.SelectedPage.IsReadOnly) return;
            if (null != this.SelectedElement && null != this.SelectedElement.ViewModel)
            {
                // Header and footer objects are never moved. Every other element is shifted by the
                // deltas.
                if (!(this.SelectedElement.ViewModel is HeaderViewModel || this.SelectedElement.ViewModel is FooterViewModel))
                {
                    this.SelectedElement.ViewModel.Left += dX;
                    this.SelectedElement.ViewModel.Top += dY;
                }
            }
        }
        public void ResizeObject(int dX, int dY, int handleNumber)
        {
            if (null == this.SelectedPage || this.SelectedPage.IsReadOnly) return;
            if (null != this.SelectedElement && null != this.SelectedElement.ViewModel)
            {
                // Resizing is delegated to the view model, together with the handle that was
                // dragged.
                this.SelectedElement.ViewModel.ResizeObjet(dX, dY, handleNumber);
            }
        }

        /// <summary>
        /// This goes through the private setter, which also updates the selected flags and the
        /// property grid.
        /// </summary>
        public void SelectObject(DisplayBaseView view)
        {
            this.SelectedElement = view;
        }

        #endregion

        private void PagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A rename saves the page, refreshes destinations and the filtered page list, and
            // validates. OnPagesListChanged then refreshes destinations and the list a second
            // time.
            if (e != null && e.PropertyName == "PageName")
            {
                ((DisplayPage)sender).SaveToModel();
                RaisePropertyChanged(PagesPropertyName);

                NavigationViewModel.SetAvailableDestinations(_pages);
                IEnumerable<DisplayPage> result = ComputePageListWithFunctionalLevel(this.CurrentFunctionalLevel);
                GeneralParameters.SetPagesList(result);
                this.Valid();
                OnPagesListChanged();
            }
            // A change to password protection only triggers validation.
            if (e != null && e.PropertyName == "IsPasswordProtected")
            {
                this.Valid();
            }
        }

        void OnViewModelListChanged()
        {
            if (null != _viewModelListChanged)
            {
                // Listeners are raised with null event arguments.
                _viewModelListChanged(this, null);
            }
        }

        void OnPagesListChanged()
        {
            NavigationViewModel.SetAvailableDestinations(_pages);
            RaisePropertyChanged("AvailableDestinations");
            // The page list filtering, the home page default and the platform notice need general
            // parameters. Without them only the destinations are refreshed.
            if (null != GeneralParameters)
            {
                IEnumerable<DisplayPage> result = ComputePageListWithFunctionalLevel(this.CurrentFunctionalLevel);
                GeneralParameters.SetPagesList(result);
                // The default home page is applied when the stored name is empty or equals
                // HomePage.SetupAppPageName.
                if ((String.IsNullOrEmpty(DisplayGeneralParameterViewModel.OperatingApplicationHomePage)) || (DisplayGeneralParameterViewModel.OperatingApplicationHomePage == HomePage.SetupAppPageName))
                {
                    SetDefaultHomePage();
                }
                // Notify the platform
                PresenterHelper.Publish<PagesListChangeEvent, PagesListChangeEventArgs>(new PagesListChangeEventArgs() { Pages = _pages });
            }
        }

        private void OnMultilingualSupportEnabledChanged(MultilingualSupportEnabledChangedEventArgs e)
        {
            this.IsLabel = e.MultilingualSupportEnabled;
        }

        private void ExportPage()
        {
            // Nothing is exported without a selected page or when no path is chosen.
            if (null == SelectedPage) return;
            string fullPath = ((ModuleDisplay)base.AttachedView).GetExportDisplayPageFullName();
            if (false == string.IsNullOrEmpty(fullPath))
            {
                ExportPage exportedPage = SelectedPage.ExportPage();
                try
                {
                    // FileMode.Create overwrites any existing file at that path.
                    using (FileStream fs = new FileStream(fullPath, FileMode.Create, FileAccess.Write))
                    {
                        DataContractSerializer serializer = new DataContractSerializer(typeof(ExportPage));
                        serializer.WriteObject(fs, exportedPage);
                    }
                }
                catch (Exception ex) when (ex is SerializationException || ex is IOException || ex is UnauthorizedAccessException)
                {
                    // A serialization error deletes the partly written file. IO and access errors
                    // leave the file as it is. In every caught case the error message is shown.
                    if (ex is SerializationException)
                    {
                        File.Delete(fullPath);
                    }

                    AttachedView.Display(string.Format(Resources.LocalizationResources.DisplayPageFileNotWritten, ex.Message), Resources.LocalizationResources.dlgInvalidOperationTitle, InformationLevel.Error);
                }
            }
        }
    }
}
