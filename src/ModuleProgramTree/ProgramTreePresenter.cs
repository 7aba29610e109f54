/*
 * Keeps the selection of two tree views, the application (program) tree and the toolbox tree, in
 * step with the workspace controller's selected POU, rung and watch list. Each selection setter
 * releases the old node, stores the new one, raises property-change notifications and updates the
 * controller. It then publishes a ProgramTreeSelectionChangeEvent unless _lockPublishTreeSelection
 * is set, which suppresses exactly one publication. Commands are RelayCommands created on first
 * access and cached in fields, and a change of TabItemType triggers a refresh of the selected tree
 * item.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
    {
        #region Properties

        /// <summary>
        /// ApplicationItemsList property.
        /// </summary>
        /// <remarks>
        /// Specifies the collection of elements under the application tree's top-level item.
        /// These are the items that fill the tree's top-level.
        /// </remarks>
        public ObservableCollection<ITreeNodeViewModel> ApplicationItemsList
        {
            // The backing field is readonly, so bindings keep the same collection instance for the
            // presenter's whole lifetime; only its contents can change.
            get { return _applicationItemsList; }
        }
        
        /// <summary>
        /// The selected item on the Application tree.
        /// </summary>
        public ITreeNodeViewModel SelectedApplicationItem
        {
            get
            {
                return _selectedApplicationItem;
            }
            // When the item changes, the setter first releases the previous node, then stores the
            // new one and syncs the controller. The publishing block further down runs on every
            // assignment, including one with the current value, so re-selecting the same node
            // publishes the event again.
            set
            {
                // Both operands are typed as an interface, so this is a reference comparison: a
                // different node instance with the same content still counts as a change.
                if (_selectedApplicationItem != value)
                {
                    if (null != _selectedApplicationItem)
                    {
                        // Before modifying SelectedApplicationItem, check that SelectedPouController does not point a different node.
                        // If it is the case, reset it, otherwise the validation of the selected one will be cancelled.
                        if (_programController.SelectedPouController != null && value != null)
                        {
                            // Only POU and rung nodes yield an id; for any other node type id
                            // stays null and the controller's POU selection is left alone.
                            Guid? id = null;
                            if (value is PouTreeItemViewModel)
                            {
                                id = ((PouTreeItemViewModel)value).Id;
                            }

                            // A rung is matched through its parent POU, so selecting another rung
                            // of the already selected POU does not reset the POU controller.
                            if (value is RungTreeItemViewModel)
                            {
                                id = ((RungTreeItemViewModel)value).Pou.Id;
                            }

                            if (_programController.SelectedPouController != null && id != null)
                            {
                                // Example: POU A's controller is selected and the user clicks a
                                // rung whose Pou.Id is B; the ids differ, so A's selection is
                                // released before B is selected further down.
                                if (_programController.SelectedPouController.Pou.Id != id)
                                {
                                    // The casts below assume the selected POU controller is an
                                    // IlLadderController whenever a selected rung controller is
                                    // returned.
                                    RungController selectedRungController = _programController.GetSelectedRungController();

                                    if (selectedRungController != null)
                                    {
                                        ((IlLadderController)_programController.SelectedPouController).SelectedRung = null;

                                        // If the rung selection is still set after assigning null,
                                        // the setter returns at once. _selectedApplicationItem
                                        // then keeps the old node and no notification or event is
                                        // raised.
                                        if (((IlLadderController)_programController.SelectedPouController).SelectedRung != null)
                                        {
                                            return;
                                        }
                                    }

                                    // Cleared here so that the new node's controller, looked up
                                    // below, replaces it; non-POU nodes leave it null.
                                    _programController.SelectedPouController = null;
                                }
                            }
                        }

                        // This set of six types must match the one used when subscribing below, so
                        // that every handler added is removed exactly once. MastPou is in neither
                        // set, while MastRung is in both.
                        if (_selectedApplicationItem.Type == ProgramTreeItemType.MastRung || _selectedApplicationItem.Type == ProgramTreeItemType.TaskFreePou || _selectedApplicationItem.Type == ProgramTreeItemType.EventPou ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.TaskFastPou || _selectedApplicationItem.Type == ProgramTreeItemType.TaskFastRung || _selectedApplicationItem.Type == ProgramTreeItemType.TaskFreeRung)
                        {
                            _selectedApplicationItem.PropertyChanged -= OnSelectedItemPropertyChanged;
                        }
                    }

                    _selectedApplicationItem = value;

                    // DisplayAssignFreePou is computed from the selected item, so it is notified
                    // together with it.
                    RaisePropertyChanged("SelectedApplicationItem");
                    RaisePropertyChanged("DisplayAssignFreePou");

                    if (_selectedApplicationItem != null)
                    {
                        if (_selectedApplicationItem.Type == ProgramTreeItemType.MastRung || _selectedApplicationItem.Type == ProgramTreeItemType.TaskFreePou || _selectedApplicationItem.Type == ProgramTreeItemType.EventPou ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.TaskFastPou || _selectedApplicationItem.Type == ProgramTreeItemType.TaskFastRung || _selectedApplicationItem.Type == ProgramTreeItemType.TaskFreeRung)
                        {
                            _selectedApplicationItem.PropertyChanged += OnSelectedItemPropertyChanged;
                        }

                        // Selecting a node whose type IsProgramType rejects clears the previous
                        // data-configuration selection.
                        if (!IsProgramType(_selectedApplicationItem.Type))
                        {
                            UnselectPreviousDataConfigItem();
                        }

                        // POU nodes select their own controller by node Id. A POU node with a null
                        // Pou leaves SelectedPouController as it was after the reset above.
                        if (_selectedApplicationItem.Type == ProgramTreeItemType.MastPou ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.TaskFreePou ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.EventPou ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.TaskFastPou)
                        {
                            PouTreeItemViewModel pouTreeItem = _selectedApplicationItem as PouTreeItemViewModel;
                            if (pouTreeItem != null && pouTreeItem.Pou != null)
                            {
                                _programController.SelectedPouController = _programController.GetPouController(pouTreeItem.Id);
                            }
                        }

                        // Fast and free rungs select the parent POU's controller first, then the
                        // rung inside it. MastRung is not handled here, so selecting a mast rung
                        // sets no controller in this setter.
                        if (_selectedApplicationItem.Type == ProgramTreeItemType.TaskFastRung ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.TaskFreeRung)
                        {
                            RungTreeItemViewModel rungTreeItem = _selectedApplicationItem as RungTreeItemViewModel;
                            if (rungTreeItem != null && rungTreeItem.Pou != null)
                            {
                                _programController.SelectedPouController = _programController.GetPouController(rungTreeItem.Pou.Id);
                                IlLadderController ilCtrl = _programController.SelectedPouController as IlLadderController;
                                // A rung is only selected when the parent's controller is a
                                // ladder/IL controller; otherwise only the POU selection changes.
                                if (ilCtrl != null)
                                {
                                    ilCtrl.SelectedRung = ilCtrl.GetRungController(rungTreeItem.Id);
                                }
                            }
                        }

                        // Scrolls the view to the node, so a selection made from code also becomes
                        // visible.
                        AttachedView.BringTreeItemIntoView(_selectedApplicationItem);
                    }
                }

                if (_selectedApplicationItem != null)
                {
                    // The event carries the node type and name; ParentName is added only for fast
                    // and free rungs, and only when their Pou is set.
                    var eventArgs = new ProgramTreeSelectionChangeEventArgs();

                    eventArgs.ProgramTreeItemType = _selectedApplicationItem.Type;
                    eventArgs.TreeItemName = _selectedApplicationItem.Name;

                    if (_selectedApplicationItem.Type == ProgramTreeItemType.TaskFastRung ||
                        _selectedApplicationItem.Type == ProgramTreeItemType.TaskFreeRung)
                    {
                        var rung = _selectedApplicationItem as RungTreeItemViewModel;

                        if (rung != null && rung.Pou != null)
                        {
                            eventArgs.ParentName = rung.Pou.Name;
                        }
                    }

                    // The lock is consumed by one publication and then cleared. Because both
                    // setters share the flag, it silences whichever of them runs next with a
                    // non-null item.
                    if (_lockPublishTreeSelection)
                    {
                        _lockPublishTreeSelection = false;
                    }
                    else
                    {
                        PresenterHelper.Publish<ProgramTreeSelectionChangeEvent, ProgramTreeSelectionChangeEventArgs>(eventArgs);
                    }
                }
            }
        }

        /// <summary>
        /// ToolboxItemsList property.
        /// </summary>
        /// <remarks>
        /// Specifies the collection of elements under the toolbox tree's top-level item.
        /// These are the items that fill the tree's top-level.
        /// </remarks>
        public ObservableCollection<ITreeNodeViewModel> ToolboxItemsList
        {
            get { return _toolboxItemsList; }
        }

        /// <summary>
        /// The selected item on the Toolbox tree.
        /// </summary>
        public ITreeNodeViewModel SelectedToolboxItem
        {
            get
            {
                return _selectedToolboxItem;
            }
            set
            {
                // The comparison is again by reference. The same-value case skips the release step
                // but still re-selects the watch list and publishes below.
                if (_selectedToolboxItem != value)
                {
                    // When leaving a watch-list node, the controller's watch list is cleared only
                    // if it is the one this node represents. A list selected from elsewhere is
                    // left untouched.
                    if (_selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchObjectsList)
                    {
                        var watchListToolboxItem = _selectedToolboxItem as WatchListTreeItemViewModel;
                        if (watchListToolboxItem != null && _programController.WatchListController.SelectedWatchList != null &&
                            _programController.WatchListController.SelectedWatchList.Entity.Id == watchListToolboxItem.WatchList.Id)
                        {
                            _programController.WatchListController.SelectedWatchList = null;
                        }
                    }

                    _selectedToolboxItem = value;

                    RaisePropertyChanged("SelectedToolboxItem");

                    // As in the application tree, selecting a non-program node clears the previous
                    // data-configuration selection; a null value skips this step.
                    if (_selectedToolboxItem != null && !IsProgramType(_selectedToolboxItem.Type))
                    {
                        UnselectPreviousDataConfigItem();
                    }
                }

                if (_selectedToolboxItem != null)
                {
                    // The controller's watch list is looked up by the node's WatchList.Id on every
                    // assignment, so re-selecting the same node refreshes it.
                    if (_selectedToolboxItem.Type == ProgramTreeItemType.WatchObjectsList)
                    {
                        var watchListTreeItemViewModel = _selectedToolboxItem as WatchListTreeItemViewModel;
                        if (watchListTreeItemViewModel != null)
                        {
                            _programController.WatchListController.SelectedWatchList = _programController.WatchListController.GetWatchListViewModel(watchListTreeItemViewModel.WatchList.Id);
                        }
                    }

                    // Toolbox events never carry a ParentName.
                    var eventArgs = new ProgramTreeSelectionChangeEventArgs();

                    eventArgs.ProgramTreeItemType = _selectedToolboxItem.Type;
                    eventArgs.TreeItemName = _selectedToolboxItem.Name;

                    if (_lockPublishTreeSelection)
                    {
                        _lockPublishTreeSelection = false;
                    }
                    else
                    {
                        PresenterHelper.Publish<ProgramTreeSelectionChangeEvent, ProgramTreeSelectionChangeEventArgs>(eventArgs);
                    }
                }
            }
        }

        /// <summary>
        /// Indicates what kind of items to show in the tab on the work-space
        /// </summary>
        public TabItemTypeEnum TabItemType
        {
            get { return _tabItemType; }
            set
            {
                // Assigning the current value does nothing; a real change notifies first and then
                // refreshes the tree selection with the argument true.
                if (value != _tabItemType)
                {
                    _tabItemType = value;
                    RaisePropertyChanged("TabItemType");
                    // The refresh runs after the notification, so listeners already see the new
                    // tab type when it happens.
                    RefreshSelectedTreeItem(true);
                }
            }
        }

        /// <summary>
        /// Indicates is "Assign to Free Task" menu entry is displayed.
        /// </summary>
        public bool DisplayAssignFreePou
        {
            // True only for mast and fast POU nodes; null, rungs, free and event POUs all give
            // false.
            get { return (_selectedApplicationItem != null && (_selectedApplicationItem.Type == ProgramTreeItemType.MastPou || _selectedApplicationItem.Type == ProgramTreeItemType.TaskFastPou)); }
        }

        /// <summary>
        /// Has grafcet pou in clipboard.
        /// </summary>
        public bool GrafcetPouInClipboard
        {
            get
            {
                // Computed on each read by the base class; no value is cached here.
                return base.GrafcetInClipboard();
            }
        }
        #endregion

        #region Command methods

        #region Watch list

        public ICommand AddNewWatchListCommand
        {
            // The command is built on first read and cached. It can run only while the toolbox
            // selection is the empty watch-list node and AddNewWatchListCommandCanExecute agrees.
            get { return _addNewWatchListCommand ?? (_addNewWatchListCommand = new RelayCommand(AddNewWatchListCommandExecute, () => _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.EmptyWatchObjectsList && AddNewWatchListCommandCanExecute())); }
        }

        public ICommand RenameWatchListCommand
        {
            // Execution dereferences _selectedToolboxItem without a check and relies on CanExecute
            // having required it to be non-null. Setting RenamingMode switches the node into
            // in-place editing, which is allowed only for editable watch lists while
            // IsNotProtected is true.
            get { return _renameWatchListCommand ?? (_renameWatchListCommand = new RelayCommand(() => { _selectedToolboxItem.RenamingMode = true; }, () => _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchObjectsList && _selectedToolboxItem.IsEditable && IsNotProtected)); }
        }

        public ICommand DeleteSelectedWatchListCommand
        {
            // The Id is read when the command runs, not when it is created, so it always refers to
            // the current toolbox selection.
            get { return _deleteSelectedWatchListCommand ?? (_deleteSelectedWatchListCommand = new RelayCommand(() => RemoveWatchListCommandExecute(_selectedToolboxItem.Id), () => _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchObjectsList && RemoveWatchListCommandCanExecute(_selectedToolboxItem.Id))); }
        }
        #endregion
        
        #endregion
        #region Attributes

        /// <summary>
        /// Top-level node collections and the two current selections of the views.
        /// </summary>
        private readonly ObservableCollection<ITreeNodeViewModel> _applicationItemsList;
        private ITreeNodeViewModel _selectedApplicationItem;
        private readonly ObservableCollection<ITreeNodeViewModel> _toolboxItemsList;
        private ITreeNodeViewModel _selectedToolboxItem;
        private TabItemTypeEnum _tabItemType;

        /// <summary>
        /// Individual tree nodes kept as fields; readonly, so each remains the same instance for
        /// the presenter's lifetime.
        /// </summary>
        private readonly ITreeNodeViewModel _cpuBehavior;

        private readonly ITreeNodeViewModel _taskMast;
        private readonly ITreeNodeViewModel _taskFast;
        private readonly ITreeNodeViewModel _taskEvent;
        private readonly ITreeNodeViewModel _taskFree;
        private readonly ITreeNodeViewModel _watchListsNode;
        private readonly ITreeNodeViewModel _simpleObjects;
        private readonly ITreeNodeViewModel _functionBlocks;
        private readonly ITreeNodeViewModel _ptoObjects;
        private readonly ITreeNodeViewModel _comObjects;
        private readonly ITreeNodeViewModel _inputOutputObjects;
        private readonly ITreeNodeViewModel _networkObjects;
        private readonly ITreeNodeViewModel _templates;
        private readonly ITreeNodeViewModel _crossReferences;
        private readonly ITreeNodeViewModel _symbols;
        private readonly ITreeNodeViewModel _memoryConsumption;
        private readonly ITreeNodeViewModel _systemObjects;


        #endregion

        #region Commands

        /// <summary>
        /// Backing fields for commands that are built on first access; each stays null until its
        /// property is read.
        /// </summary>
        private ICommand _addNewRungCommand;
        private ICommand _insertRungCommand;

        private ICommand _addNewPouCommand;
        private ICommand _insertPouCommand;
        private ICommand _copySelectedPousCommand;
        private ICommand _pastePousAboveSelectedPouCommand;
        private ICommand _pastePousToMastCommand;
        private ICommand _pasteFreePousCommand;
        private ICommand _moveSelectedItemsUpCommand;
        private ICommand _moveSelectedItemsDownCommand;
        private ICommand _addPouToTaskFreeCommand;
        private ICommand _addPouToEventOrFastCommand;
        private ICommand _pastePousToEventOrFastCommand;
        private ICommand _addPouToTaskMastCommand;
        private ICommand _renamePouCommand;
        private ICommand _renameRungCommand;

        private ICommand _deleteSelectedRungsCommand;
        private ICommand _deleteSelectedPousCommand;
        private ICommand _copySelectedRungsCommand;
        private ICommand _pasteRungsCommand;
        private ICommand _pasteRungsAboveSelectedRungCommand;

        private ICommand _switchTestCommand;

        private ICommand _cutSelectedPousCommand;
        private ICommand _cutSelectedRungsCommand;

        private ICommand _addRungObjectsToWatchList;

        #region Watch list

        /// <summary>
        /// Watch-list command fields, filled in lazily by the properties above.
        /// </summary>
        private ICommand _addNewWatchListCommand;
        private ICommand _renameWatchListCommand;
        private ICommand _deleteSelectedWatchListCommand;

        #endregion

        /// <summary>
        /// Fields for the commands that assign a POU to the free task and take it back out of it.
        /// </summary>
        private ICommand _assignFreePouCommand;
        private ICommand _unassignFreePouCommand;

        private ICommand _addGrafcetPouCommand;
        private ICommand _insertGrafcetCommand;

        /// <summary>
        /// When true, the next non-null selection assignment in either tree skips publishing its
        /// selection event and resets the flag to false.
        /// </summary>
        private bool _lockPublishTreeSelection;

        #endregion

        #region IProgramTreePresenter Members

        /// <summary>
        /// Programming controller
        /// </summary>
        private readonly IProgramWorkspaceController _programController;

        /// <summary>
        /// SelectedRung
        /// </summary>
        private RungController _selectedRung;

        /// <summary>
        /// Selected Rung (Multiselection)
        /// </summary>
        private readonly ObservableCollection<RungController> _subselectedRungs;

        /// <summary>
        /// SelectedPou
        /// </summary>
        private PouController _selectedPou;

        /// <summary>
        /// Selected POUs (Multiselection)
        /// </summary>
        private readonly ObservableCollection<PouController> _selectedPous;

        /// <summary>
        /// Selected WatchList View Model
        /// </summary>
        private WatchListViewModel _selectedWatchListViewModel;

        #endregion

        #region ITextBoxEventMode Members

        /// <summary>
        /// Backing delegate for the ITextBoxEditionMode event; it stays null while nothing is
        /// subscribed.
        /// </summary>
        private EventHandler<TextBoxEditionModeEventArgs> _textBoxEditionModeHandler;

        #endregion
    }
}
