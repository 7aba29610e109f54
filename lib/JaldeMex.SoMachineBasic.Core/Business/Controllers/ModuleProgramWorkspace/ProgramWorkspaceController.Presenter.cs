using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ApplicationContext;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Business.Services.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.IlLadder;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// What the workspace shows beside the editors: the node of the program tree selected and the view
    /// it opens, the object configuration of the toolbox node (through <see cref="MappingController"/>),
    /// the edits of the tasks and of the CPU behaviour (kept apart until saved, each save recorded for
    /// undo), the rungs changed while connected (online changes), and the cross references.
    /// </summary>
    public partial class ProgramWorkspaceController
    {
        private static readonly Regex ObjectAddress = new Regex(@"%[A-Z]+\d+(\.\d+)*", RegexOptions.Compiled);

        private readonly MappingController _mapping = new MappingController();
        private RungControllerChanges _rungControllerChanges;
        private ProgramTreeItemType _selectedProgramTreeItemType;
        private PtoTypeEnum _selectedPulseGeneratorType;
        private WorkspaceViewType _displayedView;
        private IProgramDataPropertiesView _programDataPropertiesView;
        private ValueRepresentationTypeEnum _selectedIoRepresentation = ValueRepresentationTypeEnum.Inputs;
        private string _searchText = string.Empty;
        private string _quickSearch = string.Empty;
        private SoMachineBasicProject _editedProject;
        private CpuBehaviorConfiguration _editedCpuBehavior;
        private int _editedFastTaskPeriod;
        private Dictionary<Guid, RungEntity> _onlineBaseline;

        #region Context

        /// <summary>Gets the current project.</summary>
        public SoMachineBasicProject CurrentProject
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }

        /// <summary>Gets the state of the application.</summary>
        public IApplicationContext ApplicationContext
        {
            get { return SoMachineBasicContext.Instance.ApplicationContext; }
        }

        /// <summary>Gets a value indicating whether the project is open to edits (not protected).</summary>
        public bool IsNotProtected
        {
            get { return this.CurrentProject != null && !this.CurrentProject.IsPasswordLocked; }
        }

        /// <summary>Gets the recorder of the ladder edits the workspace makes with the mouse and the keyboard.</summary>
        public RungControllerChanges RungControllerChanges
        {
            get { return this._rungControllerChanges ?? (this._rungControllerChanges = new RungControllerChanges(this.FindRungController, this.GetSelectedRungController)); }
        }

        /// <summary>Writes an error of the workspace to the trace of the application.</summary>
        public void LogError(string message)
        {
            System.Diagnostics.Trace.TraceError(message);
        }

        #endregion

        #region Selected node and view

        /// <summary>Gets or sets the node of the program tree the workspace shows.</summary>
        public ProgramTreeItemType SelectedProgramTreeItemType
        {
            get { return this._selectedProgramTreeItemType; }
            set { this._selectedProgramTreeItemType = value; this.RaisePropertyChanged("SelectedProgramTreeItemType"); }
        }

        /// <summary>Gets or sets the function of the pulse generators shown.</summary>
        public PtoTypeEnum SelectedPulseGeneratorType
        {
            get { return this._selectedPulseGeneratorType; }
            set { this._selectedPulseGeneratorType = value; this.RaisePropertyChanged("SelectedPulseGeneratorType"); }
        }

        /// <summary>Gets or sets the view the workspace shows.</summary>
        public WorkspaceViewType DisplayedView
        {
            get { return this._displayedView; }
            set { this._displayedView = value; this.RaisePropertyChanged("DisplayedView"); }
        }

        /// <summary>Gets or sets the object (address or symbol) whose cross references a grid asks.</summary>
        public string SearchText
        {
            get { return this._searchText; }
            set { this._searchText = value ?? string.Empty; this.RaisePropertyChanged("SearchText"); }
        }

        /// <summary>Gets or sets the quick search criteria of the object grids.</summary>
        public string QuickSearch
        {
            get { return this._quickSearch; }
            set { this._quickSearch = value ?? string.Empty; this.RaisePropertyChanged("QuickSearch"); }
        }

        /// <summary>Gets how the memory and constant word grids show their objects.</summary>
        public MemoryObjectRepresentation MemoryObjectRepresentation
        {
            get { return this._mapping.MemoryObjectRepresentation; }
        }

        /// <summary>Gets or sets the kind of memory object shown (<see cref="MemoryObjectRepresentation"/>).</summary>
        public MemoryTypeEnum SelectedMemoryType
        {
            get { return this.MemoryObjectRepresentation.MemoryType; }
            set { this.MemoryObjectRepresentation.MemoryType = value; this.RaisePropertyChanged("SelectedMemoryType"); }
        }

        /// <summary>Gets a value indicating whether an object of the grids may be dragged to the ladder: the program may be edited and a ladder/IL POU is open.</summary>
        public bool IsDragAllowed
        {
            get { return this.ApplicationContext.CanEditProgram && this.SelectedPouController is IlLadderController; }
        }

        /// <summary>Gets the selected drum of the drums grid, or null.</summary>
        public DataConfigurationViewModelBase SelectedDrumVm
        {
            get { return this.SelectedMappingType == ProgramTreeItemType.Drum ? this.SelectedDataObjectVm : null; }
        }

        /// <summary>Gets the selected PID of the PID grid, or null.</summary>
        public PidViewModel SelectedPidVm
        {
            get { return this.SelectedDataObjectVm as PidViewModel; }
        }

        /// <summary>Gets or sets which I/O objects the I/O grid shows.</summary>
        public ValueRepresentationTypeEnum SelectedIoRepresentation
        {
            get { return this._selectedIoRepresentation; }
            set { this._selectedIoRepresentation = value; this.RaisePropertyChanged("SelectedIoRepresentation"); }
        }

        /// <summary>
        /// Shows the view of the selected node: the task and CPU behaviour pages, the memory
        /// consumption, the cross references, the watch lists, or the editor for a POU or a rung.
        /// </summary>
        public void UpdateDisplayedView()
        {
            switch (this.SelectedProgramTreeItemType)
            {
                case ProgramTreeItemType.Fast:
                    this.DisplayedView = WorkspaceViewType.TaskFast;
                    break;
                case ProgramTreeItemType.Mast:
                    this.DisplayedView = WorkspaceViewType.TaskMaster;
                    break;
                case ProgramTreeItemType.CpuBehavior:
                    this.DisplayedView = WorkspaceViewType.CpuBehaviour;
                    break;
                case ProgramTreeItemType.MemoryConsumption:
                    this.CheckProgram();
                    this.DisplayedView = WorkspaceViewType.Memory;
                    break;
                case ProgramTreeItemType.CrossReference:
                    this.DisplayedView = WorkspaceViewType.RegisterCrossRef;
                    break;
                case ProgramTreeItemType.WatchList:
                case ProgramTreeItemType.WatchLists:
                    this.DisplayedView = WorkspaceViewType.WatchList;
                    break;
                case ProgramTreeItemType.IlLadderPouNode:
                case ProgramTreeItemType.IlLadderRungNode:
                case ProgramTreeItemType.GrafcetPouNode:
                case ProgramTreeItemType.StepPouNode:
                case ProgramTreeItemType.EventNode:
                case ProgramTreeItemType.Debug:
                    if (this.SelectedProgramTreeItemType == ProgramTreeItemType.Debug)
                    {
                        this.CheckProgram();
                    }

                    this.DisplayedView = WorkspaceViewType.Editor;
                    break;
            }
        }

        /// <summary>
        /// Checks the program, for the messages and the memory consumption that show its result.
        /// </summary>
        private void CheckProgram()
        {
            ServiceLocator.Current.GetInstance<IDebugMessageService>().CheckProgram(this.CurrentProject);
        }

        /// <summary>
        /// Makes the object configuration show the objects of the selected node: a function block, an
        /// object with numbered addresses or an object the registry gives (I/O, Grafcet steps, network
        /// objects); none for another node.
        /// </summary>
        public void UpdateSelectedMappingType()
        {
            ProgramElementTypes elementType;
            var kind = this.SelectedProgramTreeItemType;
            var isObject = MappingService.GetAddressPrefix(kind) != null || ProgramTreeItemTypeHelper.TryGetProgramElementType(kind, out elementType)
                || PlcObjectRegistry.IsDerivedKind(kind);
            this.SelectedMappingType = isObject ? kind : ProgramTreeItemType.None;
        }

        #endregion

        #region Object configuration

        /// <summary>Gets or sets the kind of object the configuration grid shows; the grid is filled again.</summary>
        public ProgramTreeItemType SelectedMappingType
        {
            get { return this._mapping.SelectedMappingType; }
            set
            {
                if (this._mapping.SelectedMappingType != value)
                {
                    this._mapping.SelectedMappingType = value;
                    this.RaisePropertyChanged("SelectedMappingType");
                }
            }
        }

        /// <summary>Gets the rows of the configuration grid.</summary>
        public ObservableCollection<DataConfigurationViewModelBase> AllDataObjectsVm
        {
            get { return this._mapping.AllDataObjectsVm; }
        }

        /// <summary>Gets or sets the selected row of the configuration grid.</summary>
        public DataConfigurationViewModelBase SelectedDataObjectVm
        {
            get { return this._mapping.SelectedDataObjectVm; }
            set
            {
                this._mapping.SelectedDataObjectVm = value;
                this.RaisePropertyChanged("SelectedDataObjectVm");
                if (value != null && this._programDataPropertiesView != null)
                {
                    this._programDataPropertiesView.BringItemIntoView(value);
                }
            }
        }

        /// <summary>Keeps the view of the objects, which shows the object selected.</summary>
        public void UpdateProgramDataPropertiesView(IProgramDataPropertiesView view)
        {
            this._programDataPropertiesView = view;
        }

        /// <summary>Fills the configuration grid again from the project.</summary>
        public void UpdateDataObjectsViewModel()
        {
            this._mapping.UpdateDataObjectsViewModel();
            this.RaisePropertyChanged("SelectedDataObjectVm");
        }

        public bool ApplyAllCommandCanExecute()
        {
            return this.IsNotProtected && this.AllDataObjectsVm.Any(r => r.Dirty);
        }

        /// <summary>Applies the edits of the grid of a kind of object; the rows not valid are reported and keep their edits.
        /// While a change can be sent online, the controller gets them as the rungs' online change sends them.</summary>
        public void ApplyAllCommandExecute(ProgramTreeItemType mappingType)
        {
            if (mappingType == this.SelectedMappingType)
            {
                var online = this.CanSendConfigurationModificationOnline();
                this._mapping.AttachedView = this.AttachedView;
                this._mapping.ApplyAll();
                if (online)
                {
                    this.SendLadderChangesExecute();
                }
            }
        }

        public bool ApplyMemoryEditionCommandCanExecute()
        {
            return this.ApplyAllCommandCanExecute();
        }

        /// <summary>Applies the value just edited in the memory or constant words grid.</summary>
        public void ApplyMemoryEditionCommandExecute()
        {
            this.ApplyAllCommandExecute(this.SelectedMappingType);
        }

        public bool CancelAllCommandCanExecute()
        {
            return this.AllDataObjectsVm.Any(r => r.Dirty);
        }

        /// <summary>Brings the grid of a kind of object back to the project's values.</summary>
        public void CancelAllCommandExecute(ProgramTreeItemType mappingType)
        {
            if (mappingType == this.SelectedMappingType)
            {
                this._mapping.CancelAll();
            }
        }

        public bool ApplySelectedDrumCommandCanExecute()
        {
            return this.CanApplySelected(ProgramTreeItemType.Drum);
        }

        public void ApplySelectedDrumCommandExecute()
        {
            this.ApplySelected();
        }

        public bool CancelSelectedDrumCommandCanExecute()
        {
            return this.IsSelectedDirty(ProgramTreeItemType.Drum);
        }

        public void CancelSelectedDrumCommandExecute()
        {
            this.SelectedDataObjectVm.Cancel();
        }

        public bool ApplySelectedPidCommandCanExecute()
        {
            return this.CanApplySelected(ProgramTreeItemType.Pids);
        }

        public void ApplySelectedPidCommandExecute()
        {
            this.ApplySelected();
        }

        public bool CancelSelectedPidCommandCanExecute()
        {
            return this.IsSelectedDirty(ProgramTreeItemType.Pids);
        }

        public void CancelSelectedPidCommandExecute()
        {
            this.SelectedDataObjectVm.Cancel();
        }

        public bool SelectMemoryTypeCommandCanExecute(MemoryTypeEnum memoryType)
        {
            return memoryType != this.SelectedMemoryType;
        }

        public void SelectMemoryTypeCommandExecute(MemoryTypeEnum memoryType)
        {
            this.SelectedMemoryType = memoryType;
        }

        public bool SelectIoRepresentationCommandCanExecute(ValueRepresentationTypeEnum representation)
        {
            return representation != this.SelectedIoRepresentation;
        }

        public void SelectIoRepresentationCommandExecute(ValueRepresentationTypeEnum representation)
        {
            this.SelectedIoRepresentation = representation;
        }

        private bool IsSelectedDirty(ProgramTreeItemType mappingType)
        {
            return this.SelectedMappingType == mappingType && this.SelectedDataObjectVm != null && this.SelectedDataObjectVm.Dirty;
        }

        private bool CanApplySelected(ProgramTreeItemType mappingType)
        {
            return this.IsNotProtected && this.IsSelectedDirty(mappingType) && string.IsNullOrEmpty(this.SelectedDataObjectVm.Error);
        }

        private void ApplySelected()
        {
            var row = this.SelectedDataObjectVm;
            var online = this.CanSendConfigurationModificationOnline();
            if (!row.SetClean() && this.AttachedView != null)
            {
                this.AttachedView.ShowReportMessages(new[] { new ReportMessage { Level = DeviceMessageLevel.Error, Message = row.BaseObject.Address + ": " + row.Error } }, "Mapping");
            }
            else if (online)
            {
                this.SendLadderChangesExecute();
            }
        }

        #endregion

        #region Tasks and CPU behaviour

        /// <summary>
        /// Gets the CPU behaviour being edited: the master task's scan and watchdog, saved by the master
        /// task's commands, and the rest, saved by the CPU behaviour's commands.
        /// </summary>
        public CpuBehaviorConfiguration EditedCpuBehavior
        {
            get
            {
                this.FollowProject();
                return this._editedCpuBehavior;
            }
        }

        /// <summary>Gets or sets the period of the fast task being edited, in milliseconds.</summary>
        public int EditedFastTaskPeriod
        {
            get
            {
                this.FollowProject();
                return this._editedFastTaskPeriod;
            }

            set
            {
                this.FollowProject();
                this._editedFastTaskPeriod = value;
                this.RaisePropertyChanged("EditedFastTaskPeriod");
            }
        }

        /// <summary>
        /// Tells whether the master task's edits are valid: a periodic scan has a period, the watchdog
        /// a period longer than the scan's.
        /// </summary>
        public static bool IsValidMastTask(CpuBehaviorConfiguration behavior)
        {
            return behavior.WatchdogPeriod > 0 && (!behavior.IsPeriodicScan || (behavior.ScanPeriod > 0 && behavior.ScanPeriod < behavior.WatchdogPeriod));
        }

        public bool SaveMastTaskCommandCanExecute()
        {
            return this.CanEditTasks() && IsValidMastTask(this.EditedCpuBehavior) && !SameMastTask(this.EditedCpuBehavior, this.CurrentProject.SoftwareConfiguration.CpuBehavior);
        }

        /// <summary>Writes the master task's edits to the project.</summary>
        public void SaveMastTaskCommandExecute()
        {
            this.SaveBehavior(CopyMastTask);
        }

        public bool CancelMastTaskCommandCanExecute()
        {
            return !SameMastTask(this.EditedCpuBehavior, this.CurrentProject.SoftwareConfiguration.CpuBehavior);
        }

        public void CancelMastTaskCommandExecute()
        {
            CopyMastTask(this.CurrentProject.SoftwareConfiguration.CpuBehavior, this.EditedCpuBehavior);
        }

        public bool SaveCpuBehaviorCommandCanExecute()
        {
            return this.CanEditTasks() && !SameCpuBehavior(this.EditedCpuBehavior, this.CurrentProject.SoftwareConfiguration.CpuBehavior);
        }

        /// <summary>Writes the CPU behaviour's edits (start mode, fallback) to the project.</summary>
        public void SaveCpuBehaviorCommandExecute()
        {
            this.SaveBehavior(CopyCpuBehavior);
        }

        public bool CancelCpuBehaviorCommandCanExecute()
        {
            return !SameCpuBehavior(this.EditedCpuBehavior, this.CurrentProject.SoftwareConfiguration.CpuBehavior);
        }

        public void CancelCpuBehaviorCommandExecute()
        {
            CopyCpuBehavior(this.CurrentProject.SoftwareConfiguration.CpuBehavior, this.EditedCpuBehavior);
        }

        public bool SaveFastTaskCommandCanExecute()
        {
            return this.CanEditTasks() && this.EditedFastTaskPeriod > 0 && this.EditedFastTaskPeriod != this.CurrentProject.SoftwareConfiguration.FastTaskPeriod;
        }

        /// <summary>Writes the fast task's period to the project.</summary>
        public void SaveFastTaskCommandExecute()
        {
            var program = this.CurrentProject.SoftwareConfiguration;
            var before = program.FastTaskPeriod;
            var after = this.EditedFastTaskPeriod;
            this._undoRedo.Do(() => { program.FastTaskPeriod = after; this.EditedFastTaskPeriod = after; }, () => { program.FastTaskPeriod = before; this.EditedFastTaskPeriod = before; });
        }

        public bool CancelFastTaskCommandCanExecute()
        {
            return this.EditedFastTaskPeriod != this.CurrentProject.SoftwareConfiguration.FastTaskPeriod;
        }

        public void CancelFastTaskCommandExecute()
        {
            this.EditedFastTaskPeriod = this.CurrentProject.SoftwareConfiguration.FastTaskPeriod;
        }

        private bool CanEditTasks()
        {
            return this.IsNotProtected && !this.ApplicationContext.IsConnected;
        }

        private void FollowProject()
        {
            var project = this.CurrentProject;
            if (this._editedProject != project)
            {
                this._editedProject = project;
                this._editedCpuBehavior = new CpuBehaviorConfiguration();
                CopyMastTask(project.SoftwareConfiguration.CpuBehavior, this._editedCpuBehavior);
                CopyCpuBehavior(project.SoftwareConfiguration.CpuBehavior, this._editedCpuBehavior);
                this._editedFastTaskPeriod = project.SoftwareConfiguration.FastTaskPeriod;
            }
        }

        private void SaveBehavior(Action<CpuBehaviorConfiguration, CpuBehaviorConfiguration> copy)
        {
            var model = this.CurrentProject.SoftwareConfiguration.CpuBehavior;
            var edited = this.EditedCpuBehavior;
            var before = new CpuBehaviorConfiguration();
            var after = new CpuBehaviorConfiguration();
            copy(model, before);
            copy(edited, after);
            this._undoRedo.Do(() => { copy(after, model); copy(after, edited); }, () => { copy(before, model); copy(before, edited); });
        }

        private static bool SameMastTask(CpuBehaviorConfiguration a, CpuBehaviorConfiguration b)
        {
            return a.IsPeriodicScan == b.IsPeriodicScan && a.ScanPeriod == b.ScanPeriod && a.WatchdogPeriod == b.WatchdogPeriod;
        }

        private static void CopyMastTask(CpuBehaviorConfiguration from, CpuBehaviorConfiguration to)
        {
            to.IsPeriodicScan = from.IsPeriodicScan;
            to.ScanPeriod = from.ScanPeriod;
            to.WatchdogPeriod = from.WatchdogPeriod;
        }

        private static bool SameCpuBehavior(CpuBehaviorConfiguration a, CpuBehaviorConfiguration b)
        {
            return a.StartingMode == b.StartingMode && a.MaintainOnFallback == b.MaintainOnFallback;
        }

        private static void CopyCpuBehavior(CpuBehaviorConfiguration from, CpuBehaviorConfiguration to)
        {
            to.StartingMode = from.StartingMode;
            to.MaintainOnFallback = from.MaintainOnFallback;
        }

        #endregion

        #region POUs, rungs and watch lists

        public void AddNewMastPouCommandExecute()
        {
            this.AddNewMastPou(-1);
        }

        public void AddNewGrafcetMastPouCommandExecute()
        {
            this.AddNewGrafcetPou(-1);
        }

        public void AddNewFreePou()
        {
            this.AddNewFreePou(-1);
        }

        /// <summary>
        /// Converts every rung of the program that can be to a language; the rungs left in the other
        /// language are reported.
        /// </summary>
        public void ConvertAll(LanguageType language)
        {
            var rungs = this.IlLadderControllers().SelectMany(p => p.Rungs).Where(r => r.Entity.Language != language).ToList();
            var left = rungs.Where(r => !r.CanConvertTo(language)).ToList();
            foreach (var rung in rungs.Except(left))
            {
                rung.Convert(language);
            }

            if (left.Count > 0 && this.AttachedView != null)
            {
                var messages = left.Select(r => new ReportMessage { Level = DeviceMessageLevel.Warning, Message = r.PouController.Pou.Name + " / " + r.Entity.Name + ": " + r.ConversionRefusal(language) });
                this.AttachedView.ShowReportMessages(messages.ToList(), "Program");
            }
        }

        public bool AddRungObjectsToWatchListCanExecute()
        {
            var pou = this.SelectedPouController as IlLadderController;
            return this.WatchListController.SelectedWatchList != null && pou != null && pou.SelectedRungs.Count > 0;
        }

        /// <summary>
        /// Adds the objects the selected rungs use (their addresses) to the selected watch list, as its own Add
        /// does (a row each, an object listed already left out).
        /// </summary>
        public void AddRungObjectsToWatchListExecute()
        {
            var pou = (IlLadderController)this.SelectedPouController;
            foreach (var address in pou.SelectedRungs.SelectMany(r => ObjectAddress.Matches(r.Entity.IlCode ?? string.Empty).Cast<Match>().Select(m => m.Value)).ToList())
            {
                this.WatchListController.SelectedWatchList.AddObject(address);
            }
        }

        private IEnumerable<IlLadderController> IlLadderControllers()
        {
            return this.PouControllers.OfType<IlLadderController>()
                .Concat(this.PouControllers.OfType<GrafcetController>().SelectMany(g => g.GrafcetElementControllers).OfType<IlLadderController>());
        }

        internal RungController FindRungController(Guid rungId)
        {
            return this.IlLadderControllers().Select(p => p.GetRungController(rungId)).FirstOrDefault(r => r != null);
        }

        #endregion

        #region Cross references

        public bool ShowCrossRefFromGridsCommandCanExecute(string text)
        {
            return !string.IsNullOrWhiteSpace(text) || this.SelectedDataObjectVm != null;
        }

        /// <summary>Shows the cross references of a text of a grid, or of the object of the selected row.</summary>
        public void ShowCrossRefFromGridsCommandExecute(string text)
        {
            var element = !string.IsNullOrWhiteSpace(text) ? text.Trim() : this.SelectedDataObjectVm.BaseObject.Address;
            this.SearchText = element;
            if (this.AttachedView != null)
            {
                this.AttachedView.ShowCrossReferences(element);
            }
        }

        public bool ShowCrossRefFromLadderCommandCanExecute()
        {
            return !string.IsNullOrEmpty(this.SelectedLadderAddress());
        }

        /// <summary>Shows the cross references of the object of the selected ladder element.</summary>
        public void ShowCrossRefFromLadderCommandExecute()
        {
            this.ShowCrossRefFromGridsCommandExecute(this.SelectedLadderAddress());
        }

        private string SelectedLadderAddress()
        {
            var rung = this.GetSelectedRungController();
            var selected = rung == null ? null : rung.SelectedLadderItems.OfType<LadderElementViewModel>().ToList();
            return selected != null && selected.Count == 1 ? selected[0].Entity.Address : null;
        }

        #endregion

        #region Online changes

        /// <summary>Gets the rungs changed since the controller was connected or last sent the changes.</summary>
        public IEnumerable<RungController> OnlineChangedRungs()
        {
            if (this._onlineBaseline == null)
            {
                return Enumerable.Empty<RungController>();
            }

            return this.IlLadderControllers().SelectMany(p => p.Rungs).Where(r =>
            {
                RungEntity before;
                return !this._onlineBaseline.TryGetValue(r.Entity.Id, out before) || before.IlCode != r.Entity.IlCode || before.Language != r.Entity.Language;
            }).ToList();
        }

        public bool SendLadderChangesCanExecute()
        {
            return this.ApplicationContext.IsConnected && !this.ApplicationContext.OperationInProgress
                && ConnectionPollingService.Instance.Device != null && this.OnlineChangedRungs().Any();
        }

        /// <summary>Sends the program with its changes to the controller as an online change (it may run); a refusal is reported and the changes stay pending.</summary>
        public void SendLadderChangesExecute()
        {
            bool accepted;
            this.ApplicationContext.OperationInProgress = true;
            try
            {
                accepted = ConnectionPollingService.Instance.Device.ChangeOnline(ApplicationImage.Build(this.CurrentProject));
            }
            finally
            {
                this.ApplicationContext.OperationInProgress = false;
            }

            if (accepted)
            {
                this.TakeOnlineBaseline();
            }
            else if (this.AttachedView != null)
            {
                this.AttachedView.ShowReportMessages(new[] { new ReportMessage { Level = DeviceMessageLevel.Error, Message = "The controller refused the changes." } }, "Program");
            }
        }

        public bool UndoLadderChangesCanExecute()
        {
            return this.ApplicationContext.IsConnected && this.OnlineChangedRungs().Any();
        }

        /// <summary>Brings the rungs changed online back to what the controller holds.</summary>
        public void UndoLadderChangesExecute()
        {
            foreach (var rung in this.OnlineChangedRungs())
            {
                RungEntity before;
                if (this._onlineBaseline.TryGetValue(rung.Entity.Id, out before))
                {
                    rung.Restore(before.LadderEntities, before.IlCode, before.Language);
                }
            }
        }

        private void OnApplicationContextChanged(object sender, PropertyChangedEventArgs e)
        {
            if ((e.PropertyName == "ConnectedAndSync" || e.PropertyName == "IsConnected") && this._connectedAndSync != this.ApplicationContext.ConnectedAndSync)
            {
                // The object grids follow whether a change can be sent online.
                this._connectedAndSync = this.ApplicationContext.ConnectedAndSync;
                this.RaisePropertyChanged("IsLockedOrConnected");
            }

            // The controller holds the project's program once connected, or once in sync again (after a Download).
            if (e.PropertyName == "IsConnected" || (e.PropertyName == "IsSyncWithPlc" && this.ApplicationContext.ConnectedAndSync))
            {
                if (this.ApplicationContext.IsConnected)
                {
                    this.TakeOnlineBaseline();
                }
                else
                {
                    this._onlineBaseline = null;
                }
            }
        }

        private void TakeOnlineBaseline()
        {
            this._onlineBaseline = this.IlLadderControllers().SelectMany(p => p.Rungs).ToDictionary(r => r.Entity.Id, r => r.Entity.Clone(true));
        }

        #endregion
    }
}
