/*
 * Forwards toolbar and menu commands to whichever POU controller is selected, and keeps
 * workspace-level state in step with the editors. Each command is built on first use and cached in
 * a field. Its CanExecute and Execute act only when the selection has the right type:
 * IlLadderController for column, copy, cut and paste, or StepPouController for going back in the
 * grafcet view. The constructor resolves services and subscribes to application, Prism and
 * behaviour events. It also keeps a dictionary of grafcet presenters matched to the POU controller
 * collection. The public methods record program validity before export and switch the displayed
 * view to messages or the watch list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    public partial class ProgramWorkspacePresenter : ProgramWorkspaceController, ICopyService, IGrafcetPresenterManager
    {
        #region Commands & Execution methodd

        public ICommand IncreaseColumnCountCommand
        {
            // The command is created on first access, and every later access returns that same
            // RelayCommand. Whether it is enabled is decided by the selected ladder controller.
            get { return _increaseColumnCountCommand ?? (_increaseColumnCountCommand = new RelayCommand(IncreaseColumnCountExecute, IncreaseColumnCountCanExecute)); }
        }

        private Boolean IncreaseColumnCountCanExecute()
        {
            var pou = SelectedPouController as IlLadderController;
            // Returns false whenever the selection is not an IlLadderController, for example a
            // step or grafcet POU, so the command stays disabled for those editors.
            return (pou != null) && pou.IncreaseColumnCountCanExecute();
        }

        private void IncreaseColumnCountExecute()
        {
            var pou = SelectedPouController as IlLadderController;
            // The type check is repeated here because the selection can change between a
            // CanExecute query and execution. A selection that is not ladder makes this a no-op.
            if (pou != null)
                pou.IncreaseColumnCountExecute();
        }

        public ICommand ReduceColumnCountCommand
        {
            get { return _reduceColumnCountCommand ?? (_reduceColumnCountCommand = new RelayCommand(ReduceColumnCountExecute, ReduceColumnCountCanExecute)); }
        }

        private Boolean ReduceColumnCountCanExecute()
        {
            var pou = SelectedPouController as IlLadderController;
            return (pou != null) && pou.ReduceColumnCountCanExecute();
        }

        private void ReduceColumnCountExecute()
        {
            var pou = SelectedPouController as IlLadderController;
            if (pou != null)
                pou.ReduceColumnCountExecute();
        }

        public ICommand GoBackInGrafcetViewCommand
        {
            get { return _goBackInGrafcetViewCommand ?? (_goBackInGrafcetViewCommand = new RelayCommand(GoBackInGrafcetViewExecute, GoBackInGrafcetViewCanExecute)); }
        }

        private void GoBackInGrafcetViewExecute()
        {
            var pou = SelectedPouController as StepPouController;
            if (pou != null)
            {
                // Stores the step's own id as the selected grafcet node before switching the
                // selection to the controller of the grafcet that owns the step.
                this.GrafcetNodeSelectedId = pou.Pou.Id;
                this.SelectedPouController = this.GetPouController(pou.GrafcetController.Pou);
            }
        }

        private Boolean GoBackInGrafcetViewCanExecute()
        {
            if (SelectedPouController is StepPouController)
            {
                // Going back is allowed only when no rung of the step has invalid changes. A step
                // with zero rungs makes Any() false, so the command is enabled.
                return !(from r in ((StepPouController)SelectedPouController).Rungs where r.RungViewModel.HasInvalidChanges select r).Any();
            }

            return false;
        }

        public ICommand ChangeMonitoringValuesFormatCommand
        {
            get
            {
                return _changeMonitoringValuesFormat ??
                       (_changeMonitoringValuesFormat = new RelayCommand(
                                    () =>
                                    {
                                        // Toggles a flag on the shared application context between
                                        // hexadecimal and non-hexadecimal display of monitored
                                        // values. The command is always enabled.
                                        ApplicationContext.AreMonitoredValuesInHexadecimal = !ApplicationContext.AreMonitoredValuesInHexadecimal;
                                    },
                                    () => true));
            }
        }

        public ICommand CopyCommand
        {
            get { return _copyCommand ?? (_copyCommand = new RelayCommand(CopySelectedLadderItemsExecute, CopySelectedLadderItemsCanExecute)); }
        }

        private Boolean CopySelectedLadderItemsCanExecute()
        {
            var pou = SelectedPouController as IlLadderController;
            // Copy and cut use the same ladder check, CanCopyCutSelectedLadderItems, so they are
            // always enabled or disabled together.
            return (pou != null) && pou.CanCopyCutSelectedLadderItems();
        }

        private void CopySelectedLadderItemsExecute()
        {
            var pou = SelectedPouController as IlLadderController;
            if (pou != null)
                pou.CopySelectedLadderItems();
        }

        public ICommand CutCommand
        {
            get { return _cutCommand ?? (_cutCommand = new RelayCommand(CutSelectedLadderItemsExecute, CutSelectedLadderItemsCanExecute)); }
        }

        private Boolean CutSelectedLadderItemsCanExecute()
        {
            var pou = SelectedPouController as IlLadderController;
            return (pou != null) && pou.CanCopyCutSelectedLadderItems();
        }

        private void CutSelectedLadderItemsExecute()
        {
            var pou = SelectedPouController as IlLadderController;
            if (pou != null)
                pou.CutSelectedLadderItems();
        }

        public ICommand PasteCommand
        {
            get { return _pasteCommand ?? (_pasteCommand = new RelayCommand(PasteLadderItemsExecute, PasteLadderItemsCanExecute)); }
        }

        private Boolean PasteLadderItemsCanExecute()
        {
            var pou = SelectedPouController as IlLadderController;
            // Paste has its own check on the ladder controller, separate from the copy and cut
            // condition.
            return (pou != null) && pou.CanPasteLadderItems();
        }

        private void PasteLadderItemsExecute()
        {
            var pou = SelectedPouController as IlLadderController;
            if (pou != null)
                pou.PasteLadderItems();
        }

        #endregion
        //----------------------------------------------------------------------------------------------------------------------
        //            construction - destruction

        public ProgramWorkspacePresenter()
        {
            // The debug message service is resolved once here and used later by OnProjectExporting
            // and ShowMessages.
            _debugMessageService = ServiceLocator.Current.GetInstance<IDebugMessageService>();

            // Maps each grafcet controller to its presenter. It must exist before the collection
            // handler is attached below, because that handler creates and releases its entries.
            _grafcetPresenters = new Dictionary<GrafcetController, GrafcetPresenter>();

            // Registers this presenter with CopyManager through its ICopyService implementation.
            CopyManager.AddCopyService(this);

            // Runs OnApplicationLoseFocus whenever the whole application is deactivated.
            Application.Current.Deactivated += OnApplicationLoseFocus;

            // Tree selection changes are handled on the publisher's thread, while editor key
            // events are marshalled to the UI thread.
            PresenterHelper.Suscribe<Events.Program.ProgramTreeSelectionChangeEvent, Events.Program.ProgramTreeSelectionChangeEventArgs>(OnDataTreeSelectionChanged, Microsoft.Practices.Prism.Events.ThreadOption.PublisherThread);
            PresenterHelper.Suscribe<Events.Program.ProgramEditorKeyEvent, Events.Program.ProgramKeyEventArgs>(OnProgramEditorKeyUpOrDown, Microsoft.Practices.Prism.Events.ThreadOption.UIThread);

            // The behaviour is given this presenter, and its edition-mode changes are routed to
            // OnTextBoxEditionChanging.
            DisplayModules.Behaviors.TextBoxEditionBehaviour behavioir = new Behaviors.TextBoxEditionBehaviour(this);
            behavioir.TextBoxEditionChanging += new EventHandler<Common.CommonCore.UndoRedo.TextBoxEditionModeEventArgs>(OnTextBoxEditionChanging);

            _pouControllers.CollectionChanged += OnPouControllersCollectionChanged;
        }

        private void OnPouControllersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Only the first added item is examined. Controllers that are not
                    // GrafcetController get no presenter.
                    GrafcetController grafcetController = e.NewItems[0] as GrafcetController;
                    if (grafcetController != null)
                    {
                        // Creates the grafcet presenter as soon as its controller enters the
                        // collection.
                        GetGrafcetPresenter(grafcetController, null, false);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    grafcetController = e.OldItems[0] as GrafcetController;
                    if (grafcetController != null)
                    {
                        // Releases the presenter of a removed grafcet controller.
                        ReleaseGrafcetPresenter(grafcetController);
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    {
                        // A Reset, such as clearing the collection, releases every presenter at
                        // once. Replace and Move actions fall through the switch unhandled.
                        this.ReleaseAllPresenters();
                    }
                    break;
            }
        }

        //----------------------------------------------------------------------------------------------------------------------
        //  public methods

        public void OnProjectExporting()
        {
            // Copies the compile-validity and IL-convertibility results into the project's
            // software configuration. This is skipped when there is no project or configuration.
            if ((CurrentProject != null) && (CurrentProject.SoftwareConfiguration != null))
            {
                CurrentProject.SoftwareConfiguration.IsProgramValid = _debugMessageService.IsValidForCompilation;
                CurrentProject.SoftwareConfiguration.IsProgramInIl = _debugMessageService.CanConvertAllRungsInIl;
            }

            var pou = SelectedPouController as IlLadderController;
            if (pou != null)
            {
                // If a ladder rung is selected at export time, its temporary items are reset,
                // passing true.
                if (pou.SelectedRung != null)
                    pou.SelectedRung.ResetTemporaryItems(true);
            }
        }

        public void ShowMessages(RungController rung)
        {
            // The view and mapping type are always switched to the editor and project, even when
            // rung is null.
            DisplayedView = WorkspaceViewType.Editor;
            SelectedMappingType = ProgramTreeItemType.Project;

            if (rung != null)
            {
                // Only for a non-null rung: announce a rung-level view change, select that rung's
                // message, then expand the configuration panel if a view is attached.
                PresenterHelper.Publish<Events.Program.ProgramWorkspaceViewChangedEvent, Events.Program.ProgramTreeSelectionChangeEventArgs>(
                                    new Events.Program.ProgramTreeSelectionChangeEventArgs { ProgramTreeItemType = ProgramTreeItemType.Rung });

                _debugMessageService.SelectMessageByRungController(rung);

                if (AttachedView != null)
                    AttachedView.ExpandConfiguration();
            }
        }

        public void ShowWatchList()
        {
            // Switches to the watch list with project mapping. Unlike ShowMessages, the
            // configuration panel is expanded without needing a rung.
            DisplayedView = WorkspaceViewType.WatchList;
            SelectedMappingType = ProgramTreeItemType.Project;

            if (AttachedView != null)
                AttachedView.ExpandConfiguration();
        }
    }
}
