/*
 * Exposes the commands the workspace view binds to, each created lazily as a RelayCommand that
 * pairs an execute action with a can-execute check. Most commands forward to methods inherited
 * from ProgramWorkspaceController or to WatchListController. A few hold their own logic: removing
 * watched objects and then reselecting, picking a value representation, and opening the trace
 * popup. The trace popup's lifetime is tracked by _traceViewPopupWindows and
 * ApplicationContext.IsTracing, and both are set when the window opens and cleared when it closes.
 * Grafcet presenters are cached per controller so their selection state outlives a single edition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using System.Diagnostics;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxResult = System.Windows.MessageBoxResult;
using LocalizationResources = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
  /// <summary>
  /// MVP view-model for the ProgramWorkspace edition view in Logic mode (called a 'Presenter').
  /// </summary>
  public partial class ProgramWorkspacePresenter : ProgramWorkspaceController, ICopyService, IGrafcetPresenterManager
  {

    #region Private fields

    private readonly IDebugMessageService _debugMessageService;
    private IList<LadderEntity> _cloneLadderEntities;
    /// <summary>
    /// Backing fields for the command properties. Each stays null until its getter first runs and
    /// then holds the RelayCommand that every later call to that getter returns.
    /// </summary>
    private ICommand _applyAllCommand;
    private ICommand _cancelAllCommand;
    private ICommand _applySelectedDrumCommand;
    private ICommand _cancelSelectedDrumCommand;
    private ICommand _applySelectedPidCommand;
    private ICommand _cancelSelectedPidCommand;
    private ICommand _saveFastTaskCommand;
    private ICommand _cancelFastTaskCommand;
    private ICommand _saveMastTaskCommand;
    private ICommand _cancelMastTaskCommand;
    private ICommand _saveCpuBehaviorCommand;
    private ICommand _cancelCpuBehaviorCommand;
    private ICommand _selectMemoryTypeCommand;
    private ICommand _selectMemoryRepresentationCommand;
    private ICommand _applyMemoryEditionCommand;
    private ICommand _selectIoRepresentationCommand;

    private ICommand _addNewPouCommand;
    private ICommand _addNewGrafcetPouCommand;
    private ICommand _addNewFreePouCommand;

    private ICommand _addNewRungCommand;
    private ICommand _insertRungCommand;
    private ICommand _deleteRungCommand;
    private ICommand _pasteRungsCommand;
    private ICommand _pasteRungsAboveSelectedRungCommand;
    private ICommand _deleteSelectedRungCommand;
    private ICommand _deleteSelectedItemsCommand;
    private ICommand _copySelectedRungsCommand;
    private ICommand _renameSelectedRungCommand;
    private ICommand _addRungObjectsToWatchList;
    private ICommand _increaseColumnCountCommand;
    private ICommand _reduceColumnCountCommand;
    private ICommand _insertLadderLineCommand;
    private ICommand _deleteLadderLineCommand;
    private ICommand _insertLadderColumnCommand;
    private ICommand _deleteLadderColumnCommand;
    private ICommand _copyCommand;
    private ICommand _cutCommand;
    private ICommand _pasteCommand;
    private ICommand _addNewObjectToWatchListCommand;
    private ICommand _removeObjectFromWatchListCommand;
    private ICommand _insertNewObjectInWatchListCommand;
    private ICommand _launchTraceWindowCommand;
    private ICommand _selectValueRepresentationCommand;
    private ICommand _searchCrossRefFromGridsCommand;
    private ICommand _showCrossRefFromGridCommand;
    private ICommand _showCrossRefFromLadderCommand;
    private ICommand _sendLadderChangesCommand;
    private ICommand _undoLadderChangesCommand;
    private ICommand _convertPouFromIlToLadderCommand;
    private ICommand _convertPouFromLadderToIlCommand;
    private ICommand _goBackInGrafcetViewCommand;
    private ICommand _changeMonitoringValuesFormat;
    /// <summary>
    /// Holds the trace popup while it is open. The Closed handler sets it back to null, so the next
    /// launch builds a fresh window instead of reusing a closed one.
    /// </summary>
    private bool _showShortcutKeys;
    private bool _isInEdition;
    private PopupWindows _traceViewPopupWindows;

    /// <summary>
    /// For each grafcet POU, we store a GrafcetPresenter to keep the selected steps and transitions from one edition to another. 
    /// </summary>
    private readonly Dictionary<GrafcetController, GrafcetPresenter> _grafcetPresenters = new Dictionary<GrafcetController, GrafcetPresenter>();

    #endregion

    #region Public properties

    /// <summary>
    /// Gets the add new object to watch list command.
    /// </summary>
    public ICommand AddNewObjectToWatchListCommand
    {
      get
      {
        // Adds NewWatchedAddress and passes null as the second argument.
        // InsertNewObjectInWatchListCommand passes SelectedWatchedObject in that position instead,
        // which is the only difference between the two execute paths.
        return _addNewObjectToWatchListCommand = _addNewObjectToWatchListCommand ?? new RelayCommand(() => WatchListController.AddNewObjectToWatchListCommandExecute(WatchListController.NewWatchedAddress, null), () => WatchListController.AddNewObjectToWatchListCommandCanExecute(WatchListController.NewWatchedAddress));
      }
    }

    /// <summary>
    /// Gets the insert object in watch list command.
    /// </summary>
    public ICommand InsertNewObjectInWatchListCommand
    {
      get
      {
        // Uses the same can-execute as the add command, but also requires a selected watched
        // object, since that object is handed to the execute call.
        return _insertNewObjectInWatchListCommand = _insertNewObjectInWatchListCommand ?? new RelayCommand(() => WatchListController.AddNewObjectToWatchListCommandExecute(WatchListController.NewWatchedAddress, WatchListController.SelectedWatchedObject), () => WatchListController.SelectedWatchedObject != null && WatchListController.AddNewObjectToWatchListCommandCanExecute(WatchListController.NewWatchedAddress));
      }
    }

    /// <summary>
    /// Gets the remove object from watch list command.
    /// </summary>
    public ICommand RemoveObjectFromWatchListCommand
    {
      get
      {
        return _removeObjectFromWatchListCommand = _removeObjectFromWatchListCommand ?? new RelayCommand(() =>
            {
              // A multi-selection takes precedence over the single SelectedWatchedObject. ToList
              // gives the removal a separate list rather than the live selection collection.
              if (WatchListController.SelectedWatchedObjects != null)
              {
                WatchListController.RemoveObjectsFromWatchList(WatchListController.SelectedWatchedObjects.ToList());
              }
              else if (WatchListController.SelectedWatchedObject != null)
              {
                WatchListController.RemoveObjectFromWatchListCommandExecute(WatchListController.SelectedWatchedObject);
              }
              // After removal, the first remaining object of the selected watch list becomes
              // selected. If the list is now empty, FirstOrDefault yields null and the selection
              // is cleared.
              WatchListController.SelectedWatchedObject = WatchListController.SelectedWatchList.WatchedObjects.FirstOrDefault();
            }, () => WatchListController.RemoveObjectFromWatchListCommandCanExecute(WatchListController.SelectedWatchedObject));
      }
    }

    /// <summary>
    /// Gets the select value representation command.
    /// </summary>
    public ICommand SelectValueRepresentationCommand
    {
      get
      {
        return _selectValueRepresentationCommand = _selectValueRepresentationCommand ?? new RelayCommand<ValueRepresentationTypeEnum>(parameter =>
            {
              // Only runs when the can-execute below allows it. That check requires a selected
              // object, a non-null multi-selection of at most one item, and a parameter that
              // differs from the current representation. Picking the representation already in use
              // therefore leaves the command disabled.
              WatchListController.SelectedWatchedObject.ValueRepresentation = parameter;
            }, parameter => (WatchListController.SelectedWatchedObject != null && WatchListController.SelectedWatchedObjects != null && WatchListController.SelectedWatchedObjects.Count <= 1 && !WatchListController.SelectedWatchedObject.ValueRepresentation.Equals(parameter)));
      }
    }

        /// <summary>
        /// Gets the search cross ref from grids command.
        /// </summary>
        public ICommand SearchCrossRefFromGridsCommand
        {
            get
            {
                // Searches with the SearchText property rather than a command parameter. It stays
                // disabled when more than one watched object is selected or when the
                // multi-selection is null.
                return _searchCrossRefFromGridsCommand = _searchCrossRefFromGridsCommand ?? new RelayCommand(() => ShowCrossRefFromGridsCommandExecute(SearchText),() => ShowCrossRefFromGridsCommandCanExecute(SearchText) && WatchListController.SelectedWatchedObjects != null && !(WatchListController.SelectedWatchedObjects.Count > 1));
            }
        }

        /// <summary>
        /// Gets the launch trace window command.
        /// </summary>
        public ICommand LaunchTraceWindowCommand
        {
            get
            {
                return _launchTraceWindowCommand = _launchTraceWindowCommand ?? new RelayCommand(() =>
                {
                    // Only one trace window exists at a time. A later execution while a window is
                    // open only restores it if it was minimized.
                    if (_traceViewPopupWindows == null)
                    {
                        // IsTracing is set before the window is built. Because the can-execute
                        // requires IsTracing to be false, this also disables the command while
                        // tracing.
                        ApplicationContext.IsTracing = true;
                        // Builds a borderless, non-resizable 950 by 720 window centred on the
                        // application's main window, with a TraceView as its content.
                        _traceViewPopupWindows = new PopupWindows
                        {
                            Owner = Application.Current.MainWindow,
                            WindowStyle = WindowStyle.None,
                            Height = 720,
                            Width = 950,
                            ResizeMode = ResizeMode.NoResize,
                            CanMinimize = true,
                            WindowStartupLocation = WindowStartupLocation.CenterOwner,
                            // !!!Mandatory!!! to have explanatory popup in this window
                            Title = LocalizationResources.TraceWindowTitle,
                            PopupContent = new ModuleProgramWorkspace.Monitoring.Trace.TraceView()
                        };
                        // Routes the F1 key in the popup to help, since the window is separate
                        // from the main window.
                        new HelpSubscriptionHelper(_traceViewPopupWindows).SubscribeF1ToHelp();
                        // The trace view model receives only the watched objects flagged IsTraced
                        // from the selected watch list. It also gets the trace time base converted
                        // to int.
                        var traceViewModel = new TraceViewModel(_traceViewPopupWindows, WatchListController.SelectedWatchList.WatchedObjects.Where(e => e.IsTraced), (int)WatchListController.TraceTimeBase);
                        ((FrameworkElement)_traceViewPopupWindows.PopupContent).DataContext = traceViewModel;
                        // Show opens the window modelessly, so the main window stays usable while
                        // the trace runs.
                        _traceViewPopupWindows.Show();
                        _traceViewPopupWindows.Closing += (sender, args) =>
                        {
                            // Setting this flag marks that the Closing handler has dealt with the
                            // save question. The Closed handler checks it so the user is not asked
                            // a second time.
                            traceViewModel.AskForSaveBeforeClosing = true;
                            // The save question appears only when some data is not yet exported
                            // and the export command can currently run. Otherwise the window
                            // closes with no prompt.
                            if (!traceViewModel.AreAllDataExported && traceViewModel.ShowExportDataCommand.CanExecute(null))
                            {
                                QuestionResponses responses = QuestionResponses.Yes | QuestionResponses.No;
                                // Cancel is offered only when the view model allows the close to
                                // be cancelled. Otherwise the user must answer Yes or No.
                                if (traceViewModel.AllowCancelClose)
                                {
                                    responses |= QuestionResponses.Cancel;
                                }
                                QuestionResponses response = ((ICommonView)AttachedView).Ask("TraceSaveBeforeClosing", "TraceSaveBeforeClosingTitle",
                                                                               InformationLevel.Warning, responses);

                                // Yes runs the export before the window finishes closing.
                                if (response == QuestionResponses.Yes)
                                {
                                    traceViewModel.ShowExportDataCommand.Execute(null);
                                }
                                else if (response == QuestionResponses.Cancel)
                                {
                                    // Cancel aborts the close, so the window, the field and
                                    // IsTracing all stay as they are.
                                    args.Cancel = true;
                                }
                            }
                        };
                        _traceViewPopupWindows.Closed += (sender, args) =>
                        {
                            // This second chance to save runs only if the Closing handler has not
                            // already asked, and only while unexported data remains exportable.
                            if (traceViewModel.ShowExportDataCommand.CanExecute(null) && !traceViewModel.AskForSaveBeforeClosing
                                && !traceViewModel.AreAllDataExported)
                            {
                                // A minimized window is restored first so the user can see what
                                // the question refers to.
                                if (_traceViewPopupWindows.WindowState == WindowState.Minimized)
                                {
                                    _traceViewPopupWindows.WindowState = WindowState.Normal;
                                }
                                const QuestionResponses yesNo = QuestionResponses.Yes | QuestionResponses.No;
                                const InformationLevel warning = InformationLevel.Warning;
                                const string title = "TraceSaveBeforeClosingTitle";
                                const string trace = "TraceSaveBeforeClosing";
                                // Only Yes and No are offered here, because the window is already
                                // closed and can no longer be kept open.
                                QuestionResponses response = ((ICommonView)AttachedView).Ask(trace, title, warning, yesNo);

                                if (response == QuestionResponses.Yes)
                                {
                                    traceViewModel.ShowExportDataCommand.Execute(null);
                                }
                            }
                            // Cleanup runs on every close, whether or not the user was asked.
                            // Unsubscribing detaches the view model's event handlers, clearing the
                            // field allows a new window on the next launch, and resetting
                            // IsTracing re-enables the launch command.
                            traceViewModel.UnsubscribeEvent();
                            _traceViewPopupWindows = null;
                            ApplicationContext.IsTracing = false;
                        };
                    }
                    else if (_traceViewPopupWindows.WindowState == WindowState.Minimized)
                    {
                        _traceViewPopupWindows.WindowState = WindowState.Normal;
                    }
                }, () => ((ApplicationContext.IsSimuLaunched || ApplicationContext.ConnectedAndSync ) 
                && WatchListController.SelectedWatchList != null && WatchListController.SelectedWatchList.WatchedObjects.Any(e => e.IsTraced))
                && !ApplicationContext.IsTracing);
            }
        }

        /// <summary>
        /// Shows the cross references.
        /// </summary>
        public void ShowCrossRef()
        {
            // Switches the workspace to the register cross-reference view and clears the mapping
            // selection. It then publishes a tree-selection change so subscribers to
            // ProgramWorkspaceViewChangedEvent see CrossRef as the selected item.
            DisplayedView = WorkspaceViewType.RegisterCrossRef;
            SelectedMappingType = ProgramTreeItemType.None;
            var eventArgs = new ProgramTreeSelectionChangeEventArgs { ProgramTreeItemType = ProgramTreeItemType.CrossRef };
            PresenterHelper.Publish<ProgramWorkspaceViewChangedEvent, ProgramTreeSelectionChangeEventArgs>(eventArgs);
        }

        /// <summary>
        /// Gets the show cross ref command.
        /// </summary>
        public ICommand ShowCrossRefFromGridsCommand
    {
      // Unlike SearchCrossRefFromGridsCommand, this one takes the searched text as the command
      // parameter and has no watch-list selection condition.
      get { return _showCrossRefFromGridCommand = _showCrossRefFromGridCommand ?? new RelayCommand<string>(ShowCrossRefFromGridsCommandExecute, ShowCrossRefFromGridsCommandCanExecute); }
    }

    /// <summary>
    /// Gets the show cross ref from ladder command.
    /// </summary>
    public ICommand ShowCrossRefFromLadderCommand
    {
      get { return _showCrossRefFromLadderCommand = _showCrossRefFromLadderCommand ?? new RelayCommand(ShowCrossRefFromLadderCommandExecute,ShowCrossRefFromLadderCommandCanExecute); }
    }

    /// <summary>
    /// Gets the apply all command.
    /// </summary>
    public ICommand ApplyAllCommand
    {
      get
      {
        // The lambda reads SelectedMappingType each time it runs, so it applies the mapping type
        // current at execution, not the one current when the command was created.
        return _applyAllCommand = _applyAllCommand ?? new RelayCommand(() => ApplyAllCommandExecute(SelectedMappingType), ApplyAllCommandCanExecute);
      }
    }

    /// <summary>
    /// Gets the save fast task command.
    /// </summary>
    public ICommand SaveFastTaskCommand
    {
      // The task and CPU-behavior commands use the equivalent `field ?? (field = new ...)` form of
      // the same lazy caching and bind directly to the controller's execute and can-execute
      // methods.
      get { return _saveFastTaskCommand ?? (_saveFastTaskCommand = new RelayCommand(SaveFastTaskCommandExecute, SaveFastTaskCommandCanExecute)); }
    }

    /// <summary>
    /// Gets the cancel fast task command.
    /// </summary>
    public ICommand CancelFastTaskCommand
    {
      get { return _cancelFastTaskCommand ?? (_cancelFastTaskCommand = new RelayCommand(CancelFastTaskCommandExecute, CancelFastTaskCommandCanExecute)); }
    }

    /// <summary>
    /// Gets the save mast task command.
    /// </summary>
    public ICommand SaveMastTaskCommand
    {
      get { return _saveMastTaskCommand ?? (_saveMastTaskCommand = new RelayCommand(SaveMastTaskCommandExecute, SaveMastTaskCommandCanExecute)); }
    }

    /// <summary>
    /// Gets the cancel mast task command.
    /// </summary>
    public ICommand CancelMastTaskCommand
    {
      get { return _cancelMastTaskCommand ?? (_cancelMastTaskCommand = new RelayCommand(CancelMastTaskCommandExecute, CancelMastTaskCommandCanExecute)); }
    }

    /// <summary>
    /// Gets the save cpu behavior command.
    /// </summary>
    public ICommand SaveCpuBehaviorCommand
    {
      get { return _saveCpuBehaviorCommand ?? (_saveCpuBehaviorCommand = new RelayCommand(SaveCpuBehaviorCommandExecute, SaveCpuBehaviorCommandCanExecute)); }
    }

    /// <summary>
    /// Gets the cancel cpu behavior command.
    /// </summary>
    public ICommand CancelCpuBehaviorCommand
    {
      get { return _cancelCpuBehaviorCommand ?? (_cancelCpuBehaviorCommand = new RelayCommand(CancelCpuBehaviorCommandExecute, CancelCpuBehaviorCommandCanExecute)); }
    }

    /// <summary>
    /// Gets the cancel all command.
    /// </summary>
    public ICommand CancelAllCommand
    {
      get
      {
        // Like ApplyAllCommand, it reads SelectedMappingType at execution time and hands it to the
        // controller's cancel method.
        return _cancelAllCommand = _cancelAllCommand ?? new RelayCommand(() => CancelAllCommandExecute(SelectedMappingType), CancelAllCommandCanExecute);
      }
    }

    /// <summary>
    /// Gets the apply selected drum command.
    /// </summary>
    public ICommand ApplySelectedDrumCommand
    {
      get
      {
        // Bound directly to the controller's drum methods, so whether it is enabled depends
        // entirely on ApplySelectedDrumCommandCanExecute.
        return _applySelectedDrumCommand = _applySelectedDrumCommand ?? new RelayCommand(ApplySelectedDrumCommandExecute, ApplySelectedDrumCommandCanExecute);
      }
    }

    /// <summary>
    /// Gets the cancel selected drum command.
    /// </summary>
    public ICommand CancelSelectedDrumCommand
    {
      get
      {
        // Paired with ApplySelectedDrumCommand. Its enabled state comes only from
        // CancelSelectedDrumCommandCanExecute.
        return _cancelSelectedDrumCommand = _cancelSelectedDrumCommand ?? new RelayCommand(CancelSelectedDrumCommandExecute, CancelSelectedDrumCommandCanExecute);
      }
    }

    /// <summary>
    /// Gets the apply selected PID command.
    /// </summary>
    public ICommand ApplySelectedPidCommand
    {
      get
      {
        // Follows the same pattern as the drum command, bound to the controller's PID apply
        // methods.
        return _applySelectedPidCommand = _applySelectedPidCommand ?? new RelayCommand(ApplySelectedPidCommandExecute, ApplySelectedPidCommandCanExecute);
      }
    }
    #endregion
  }
}
