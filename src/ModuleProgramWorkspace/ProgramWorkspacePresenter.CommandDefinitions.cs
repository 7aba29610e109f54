/*
 * Exposes the program workspace's commands as ICommand properties for toolbar and menu binding.
 * Each command is built on first read with `??` and stored in a backing field, so every later read
 * returns the same RelayCommand instance. The rung, ladder-grid and IL/Ladder conversion commands
 * cast SelectedPouController to IlLadderController and forward both can-execute and execute to it.
 * When no selected POU is an IlLadderController, those commands are disabled and their execute
 * does nothing. POU-creation commands check application and project state instead, and the
 * connection commands are read from the shared ConnectionPresenter on each access.
 */
using System;
using System.Linq;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    public partial class ProgramWorkspacePresenter : ProgramWorkspaceController, ICopyService, IGrafcetPresenterManager
    {
        #region Command Definitions
        /// <summary>
        /// Built once and cached in _cancelSelectedPidCommand. It takes no command parameter,
        /// unlike the two typed selection commands that follow.
        /// </summary>
        public ICommand CancelSelectedPidCommand
        {
            get
            {
                return _cancelSelectedPidCommand ?? (_cancelSelectedPidCommand = new RelayCommand(CancelSelectedPidCommandExecute, CancelSelectedPidCommandCanExecute));
            }
        }

        /// <summary>
        /// The generic RelayCommand&lt;MemoryTypeEnum&gt; types the bound command parameter, so
        /// both the execute and can-execute handlers receive a MemoryTypeEnum value from the view.
        /// </summary>
        public ICommand SelectMemoryTypeCommand
        {
            get
            {
                return _selectMemoryTypeCommand ?? (_selectMemoryTypeCommand = new RelayCommand<MemoryTypeEnum>(SelectMemoryTypeCommandExecute, SelectMemoryTypeCommandCanExecute));
            }
        }

        /// <summary>
        /// Same pattern as the memory type command, but the command parameter is typed as
        /// ValueRepresentationTypeEnum.
        /// </summary>
        public ICommand SelectIoRepresentationCommand
        {
            get
            {
                return _selectIoRepresentationCommand ?? (_selectIoRepresentationCommand = new RelayCommand<ValueRepresentationTypeEnum>(SelectIoRepresentationCommandExecute, SelectIoRepresentationCommandCanExecute));
            }
        }

        public ICommand AddNewPouCommand
        {
            get
            {
                // Enabled only while the application is neither running nor connected and the
                // current project is not password-locked. CurrentProject is dereferenced without a
                // null check in this lambda.
                return _addNewPouCommand ?? (_addNewPouCommand = new RelayCommand(AddNewMastPouCommandExecute, () => !ApplicationContext.IsRunning && !ApplicationContext.IsConnected && !CurrentProject.IsPasswordLocked));
            }
        }
        public ICommand AddNewGrafcetPouCommand
        {
            get
            {
                // Uses the same enabling rule as AddNewPouCommand but runs the Grafcet-specific
                // add handler.
                return _addNewGrafcetPouCommand ?? (_addNewGrafcetPouCommand = new RelayCommand(AddNewGrafcetMastPouCommandExecute, () => !ApplicationContext.IsRunning && !ApplicationContext.IsConnected && !CurrentProject.IsPasswordLocked));
            }
        }
        public ICommand AddNewFreePouCommand
        {
            get
            {
                // The null checks on CurrentProject and SoftwareConfiguration come first so that
                // `&&` short-circuits before either is dereferenced. Periodic, event and free POUs
                // are each cast to Subroutine so the three collections share one element type and
                // can be concatenated and counted together. The command is enabled only while that
                // total is below 64. For example, 40 periodic + 10 event + 13 free = 63 leaves it
                // enabled, and one more POU (64) disables it.
                return _addNewFreePouCommand ?? (_addNewFreePouCommand = new RelayCommand(AddNewFreePou, () => CurrentProject != null && CurrentProject.SoftwareConfiguration != null &&
                                                                                                                !ApplicationContext.IsRunning && !ApplicationContext.IsConnected && !CurrentProject.IsPasswordLocked &&
                                                                                                                (CurrentProject.SoftwareConfiguration.PeriodicPous.Cast<Subroutine>().Concat(CurrentProject.SoftwareConfiguration.EventPous.Cast<Subroutine>()).Concat(CurrentProject.SoftwareConfiguration.FreePous.Cast<Subroutine>()).Count() < 64)));
            }
        }

        public ICommand AddNewRungCommand
        {
            get
            {
                return _addNewRungCommand ?? (_addNewRungCommand = new RelayCommand(AddNewRungExecute, AddNewRungCanExecute));
            }
        }
        /// <summary>
        /// The `as` cast yields null when nothing is selected or the selected POU is not an
        /// IlLadderController. The `&amp;&amp;` then returns false without calling into the
        /// controller.
        /// </summary>
        private bool AddNewRungCanExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            return selectedPouController != null && selectedPouController.AddNewRungCommandCanExecute();
        }
        /// <summary>
        /// The cast and null check are repeated here because execute does not rely on the
        /// can-execute result. A non-ladder selection makes this call a no-op.
        /// </summary>
        private void AddNewRungExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            if (selectedPouController != null)
                selectedPouController.AddNewRungCommandExecute();
        }
        /// <summary>
        /// Follows the same forwarding pattern as AddNewRungCommand, but calls the controller's
        /// insert-rung pair instead.
        /// </summary>
        public ICommand InsertRungCommand
        {
            get
            {
                return _insertRungCommand ?? (_insertRungCommand = new RelayCommand(InsertRungExecute, InsertRungCanExecute));
            }
        }
        private bool InsertRungCanExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            return selectedPouController != null && selectedPouController.InsertRungCommandCanExecute();
        }
        private void InsertRungExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            if (selectedPouController != null)
                selectedPouController.InsertRungCommandExecute();
        }
        /// <summary>
        /// Typed with RungController, so the view passes the rung to delete as the command
        /// parameter. This differs from DeleteSelectedRungCommand, which acts on the controller's
        /// own selection.
        /// </summary>
        public ICommand DeleteRungCommand
        {
            get
            {
                return _deleteRungCommand ?? (_deleteRungCommand = new RelayCommand<RungController>(DeleteRungCommandExecute, DeleteRungCommandCanExecute));
            }
        }
        /// <summary>
        /// The rung parameter is handed unchanged to the controller, which decides whether that
        /// rung may be deleted.
        /// </summary>
        private bool DeleteRungCommandCanExecute(RungController r)
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            return selectedPouController != null && selectedPouController.DeleteRungCommandCanExecute(r);
        }
        /// <summary>
        /// Forwards the rung along with a literal true as the controller's second argument.
        /// </summary>
        private void DeleteRungCommandExecute(RungController r)
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            if (selectedPouController != null)
                selectedPouController.DeleteRungCommandExecute(r, true);
        }

        /// <summary>
        /// Pastes through the controller without referring to any particular selected rung.
        /// </summary>
        public ICommand PasteRungsCommand
        {
            get
            {
                return _pasteRungsCommand ?? (_pasteRungsCommand = new RelayCommand(PasteRungsCommandExecute, PasteRungsCommandCanExecute));
            }
        }
        /// <summary>
        /// The paste check belongs to the controller. This wrapper adds only the IlLadderController
        /// type test.
        /// </summary>
        private bool PasteRungsCommandCanExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            return selectedPouController != null && selectedPouController.PasteRungsCommandCanExecute();
        }
        /// <summary>
        /// Passes -1 as the index argument, whereas PasteRungsAboveSelectedRungCommandExecute
        /// passes the selected rung's RungIndex.
        /// </summary>
        private void PasteRungsCommandExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            if (selectedPouController != null)
                selectedPouController.PasteRungsCommandExecute(-1);
        }

        /// <summary>
        /// Reuses the controller's paste check and paste action, but supplies the selected rung's
        /// index as the position.
        /// </summary>
        public ICommand PasteRungsAboveSelectedRungCommand
        {
            get
            {
                return _pasteRungsAboveSelectedRungCommand ??
                    (_pasteRungsAboveSelectedRungCommand = new RelayCommand(PasteRungsAboveSelectedRungCommandExecute, PasteRungsAboveSelectedRungCommandCanExecute));
            }
        }
        /// <summary>
        /// On top of the controller's paste check, exactly one rung must be selected. This keeps
        /// the index that execute reads from GetSelectedRungController unambiguous; with zero or
        /// two selected rungs the command is disabled.
        /// </summary>
        private bool PasteRungsAboveSelectedRungCommandCanExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            return selectedPouController != null && selectedPouController.PasteRungsCommandCanExecute()
                /* For the moment we manage only one rung */ && selectedPouController.SelectedRungs.Count == 1;
        }
        /// <summary>
        /// The position comes from GetSelectedRungController().Entity.RungIndex. The result of that
        /// call is not null-checked here, so the single-selection rule in can-execute is what
        /// guards it.
        /// </summary>
        private void PasteRungsAboveSelectedRungCommandExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            if (selectedPouController != null)
                selectedPouController.PasteRungsCommandExecute(GetSelectedRungController().Entity.RungIndex);
        }

        /// <summary>
        /// Takes no parameter. The controller determines which rungs are currently selected and
        /// deletes those.
        /// </summary>
        public ICommand DeleteSelectedRungCommand
        {
            get
            {
                return _deleteSelectedRungCommand ?? (_deleteSelectedRungCommand = new RelayCommand(DeleteSelectedRungCommandExecute, DeleteSelectedRungCommandCanExecute));
            }
        }
        private bool DeleteSelectedRungCommandCanExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            return selectedPouController != null && selectedPouController.DeleteSelectedRungCommandCanExecute();
        }
        private void DeleteSelectedRungCommandExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            if (selectedPouController != null)
                selectedPouController.DeleteSelectedRungCommandExecute();
        }

        /// <summary>
        /// The property is named for selected items, but it is wired to the ladder-item handlers,
        /// which delete the selected ladder elements rather than whole rungs.
        /// </summary>
        public ICommand DeleteSelectedItemsCommand
        {
            get
            {
                return _deleteSelectedItemsCommand ?? (_deleteSelectedItemsCommand = new RelayCommand(DeleteSelectedLadderItemsExecute, DeleteSelectedLadderItemsCanExecute));
            }
        }
        /// <summary>
        /// Enabled only when the selected POU is an IlLadderController and that controller reports
        /// deletable ladder items.
        /// </summary>
        private bool DeleteSelectedLadderItemsCanExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            return selectedPouController != null && selectedPouController.DeleteSelectedLadderItemsCanExecute();
        }
        private void DeleteSelectedLadderItemsExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            if (selectedPouController != null)
                selectedPouController.DeleteSelectedLadderItemsExecute();
        }

        /// <summary>
        /// The copy feeds the paste commands above. Their can-execute checks are evaluated
        /// separately by the controller.
        /// </summary>
        public ICommand CopySelectedRungsCommand
        {
            get
            {
                return _copySelectedRungsCommand ?? (_copySelectedRungsCommand = new RelayCommand(CopySelectedRungsCommandExecute, CopySelectedRungsCommandCanExecute));
            }
        }
        /// <summary>
        /// The controller decides whether the current rung selection can be copied.
        /// </summary>
        private bool CopySelectedRungsCommandCanExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            return selectedPouController != null && selectedPouController.CopySelectedRungsCommandCanExecute();
        }
        private void CopySelectedRungsCommandExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            if (selectedPouController != null)
                selectedPouController.CopySelectedRungsCommandExecute();
        }

        /// <summary>
        /// Renaming works on one rung at a time, like the paste-above command.
        /// </summary>
        public ICommand RenameSelectedRungCommand
        {
            get
            {
                return _renameSelectedRungCommand ?? (_renameSelectedRungCommand = new RelayCommand(RenameSelectedRungCommandExecute, RenameSelectedRungCommandCanExecute));
            }
        }
        /// <summary>
        /// Combines the controller's own rename check with an exactly-one-selected-rung
        /// requirement. Selecting several rungs disables renaming even when the controller would
        /// allow it.
        /// </summary>
        private bool RenameSelectedRungCommandCanExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            return selectedPouController != null && selectedPouController.RenameSelectedRungCommandCanExecute()
                /* For the moment we manage only one rung */ && selectedPouController.SelectedRungs.Count == 1;
        }
        private void RenameSelectedRungCommandExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            if (selectedPouController != null)
                selectedPouController.RenameSelectedRungCommandExecute();
        }

        /// <summary>
        /// The name has no Command suffix, but the property is built lazily like the others, from
        /// its own execute and can-execute pair.
        /// </summary>
        public ICommand AddRungObjectsToWatchList
        {
            get
            {
                return _addRungObjectsToWatchList ?? (_addRungObjectsToWatchList = new RelayCommand(AddRungObjectsToWatchListExecute, AddRungObjectsToWatchListCanExecute));
            }
        }

        /// <summary>
        /// Inserts a line into the ladder grid of the selected IlLadderController.
        /// </summary>
        public ICommand InsertLadderLineCommand
        {
            get
            {
                return _insertLadderLineCommand ?? (_insertLadderLineCommand = new RelayCommand(InsertLadderLineCommandExecute, InsertLadderLineCommandCanExecute));
            }
        }
        /// <summary>
        /// Pure forwarding: disabled when the selection is not an IlLadderController, otherwise the
        /// controller's answer is returned.
        /// </summary>
        private bool InsertLadderLineCommandCanExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            return selectedPouController != null && selectedPouController.InsertLadderLineCommandCanExecute();
        }
        private void InsertLadderLineCommandExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            if (selectedPouController != null)
                selectedPouController.InsertLadderLineCommandExecute();
        }
        /// <summary>
        /// The counterpart of InsertLadderLineCommand, using the controller's delete-line pair.
        /// </summary>
        public ICommand DeleteLadderLineCommand
        {
            get
            {
                return _deleteLadderLineCommand ?? (_deleteLadderLineCommand = new RelayCommand(DeleteLadderLineCommandExecute, DeleteLadderLineCommandCanExecute));
            }
        }
        private bool DeleteLadderLineCommandCanExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            return selectedPouController != null && selectedPouController.DeleteLadderLineCommandCanExecute();
        }
        private void DeleteLadderLineCommandExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            if (selectedPouController != null)
                selectedPouController.DeleteLadderLineCommandExecute();
        }

        /// <summary>
        /// Inserts a column into the ladder grid, with the same forwarding and no-op behavior as
        /// the line commands.
        /// </summary>
        public ICommand InsertLadderColumnCommand
        {
            get
            {
                return _insertLadderColumnCommand ?? (_insertLadderColumnCommand = new RelayCommand(InsertLadderColumnCommandExecute, InsertLadderColumnCommandCanExecute));
            }
        }
        private bool InsertLadderColumnCommandCanExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            return selectedPouController != null && selectedPouController.InsertLadderColumnCommandCanExecute();
        }
        private void InsertLadderColumnCommandExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            if (selectedPouController != null)
                selectedPouController.InsertLadderColumnCommandExecute();
        }
        /// <summary>
        /// The counterpart of InsertLadderColumnCommand.
        /// </summary>
        public ICommand DeleteLadderColumnCommand
        {
            get
            {
                return _deleteLadderColumnCommand ?? (_deleteLadderColumnCommand = new RelayCommand(DeleteLadderColumnCommandExecute, DeleteLadderColumnCommandCanExecute));
            }
        }
        private bool DeleteLadderColumnCommandCanExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            return selectedPouController != null && selectedPouController.DeleteLadderColumnCommandCanExecute();
        }
        private void DeleteLadderColumnCommandExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            if (selectedPouController != null)
                selectedPouController.DeleteLadderColumnCommandExecute();
        }

        /// <summary>
        /// Cached like the others. Its execute and can-execute handlers are separate members of
        /// this class, not forwarded here through IlLadderController.
        /// </summary>
        public ICommand SendLadderChangesCommand
        {
            get
            {
                return _sendLadderChangesCommand ?? (_sendLadderChangesCommand = new RelayCommand(SendLadderChangesExecute, SendLadderChangesCanExecute));
            }
        }

        /// <summary>
        /// Built the same way as SendLadderChangesCommand, with its own undo handler pair.
        /// </summary>
        public ICommand UndoLadderChangesCommand
        {
            get
            {
                return _undoLadderChangesCommand ?? (_undoLadderChangesCommand = new RelayCommand(UndoLadderChangesExecute, UndoLadderChangesCanExecute));
            }
        }

        #region Connection commands

        /// <summary>
        /// No backing field is used. Each read returns ConnectionPresenter.Instance's command, so
        /// enabling and execution follow that presenter's state rather than this workspace's.
        /// </summary>
        public ICommand BackupOnlineChangesCommand
        {
            get
            {
                return ConnectionPresenter.Instance.BackupOnlineChangesCommand;
            }
        }

        /// <summary>
        /// Also read from ConnectionPresenter.Instance on every access, the same as
        /// BackupOnlineChangesCommand.
        /// </summary>
        public ICommand DownloadMetadataCommand
        {
            get
            {
                return ConnectionPresenter.Instance.DownloadMetadataCommand;
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// A plain settable flag for the ladder toolbar menu state. None of the commands in this
        /// file read it.
        /// </summary>
        public bool LadderToolbarMenuOpened { get; set; }

        #region Convert to Ladder command

        /// <summary>
        /// Convert to ladder command
        /// </summary>
        public ICommand ConvertFromIlToLadderCommand
        {
            // Built on first read and cached in _convertPouFromIlToLadderCommand.
            get
            {
                return _convertPouFromIlToLadderCommand ?? (_convertPouFromIlToLadderCommand = new RelayCommand(ConvertFromIlToLadderExecute, ConvertFromIlToLadderCanExecute));
            }
        }
        /// <summary>
        /// The two conversion commands differ only in which entry of RungController.Languages they
        /// pass: index 0 here and index 1 for the Ladder-to-IL direction. The controller decides
        /// whether the selected POU can convert to that entry.
        /// </summary>
        private bool ConvertFromIlToLadderCanExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            return selectedPouController != null && selectedPouController.ConvertSelectedPouCanExecute(RungController.Languages[0]);
        }

        /// <summary>
        /// Passes Languages[0] and a literal true to the controller's conversion routine. It does
        /// nothing when the selection is not an IlLadderController.
        /// </summary>
        private void ConvertFromIlToLadderExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            if (selectedPouController != null)
                selectedPouController.ConvertSelectedPouExecute(RungController.Languages[0], true);
        }
        #endregion

        #region Convert to IL Command

        /// <summary>
        /// Convert to Il command
        /// </summary>
        public ICommand ConvertFromLadderToIlCommand
        {
            // Built on first read and cached in _convertPouFromLadderToIlCommand.
            get
            {
                return _convertPouFromLadderToIlCommand ?? (_convertPouFromLadderToIlCommand = new RelayCommand(ConvertFromLadderToIlExecute, ConvertFromLadderToIlCanExecute));
            }
        }

        /// <summary>
        /// Mirrors ConvertFromIlToLadderCanExecute, but queries the controller with Languages[1].
        /// </summary>
        private bool ConvertFromLadderToIlCanExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            return selectedPouController != null && selectedPouController.ConvertSelectedPouCanExecute(RungController.Languages[1]);
        }

        /// <summary>
        /// Passes Languages[1] and a literal true, the same call shape as the IL-to-Ladder execute.
        /// </summary>
        private void ConvertFromLadderToIlExecute()
        {
            var selectedPouController = SelectedPouController as IlLadderController;
            if (selectedPouController != null)
                selectedPouController.ConvertSelectedPouExecute(RungController.Languages[1], true);
        }
        #endregion
    }
}
