/*
 * Adds commands for searching, replacing and opening a result on top of CrossReferencesController,
 * wrapping its execute and can-execute methods for binding.
 */
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.CrossReferences
{
    public class CrossReferencesPresenter : CrossReferencesController
    {
        #region Private members

        /// <summary>
        /// Each command is created on first access and then reused, so every binding gets the same
        /// instance.
        /// </summary>
        private ICommand _searchCommand;
        private ICommand _replaceCommand;
        private ICommand _openResultCommand;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CrossReferencesPresenter"/> class on the program workspace.
        /// </summary>
        public CrossReferencesPresenter()
        {
            // The cast uses as, so this stays null when the registered IProgramWorkspaceController
            // is not a ProgramWorkspaceController.
            ProgramWorkspaceController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>() as ProgramWorkspaceController;
        }

        #region Public properties

        public ICommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchCommandExecute, SearchCommandCanExecute));
            }
        }

        public ICommand ReplaceCommand
        {
            get
            {
                return _replaceCommand ?? (_replaceCommand = new RelayCommand(ReplaceCommandExecute, ReplaceCommandCanExecute));
            }
        }

        /// <summary>
        /// Gets the command that opens the rung of a result (the parameter).
        /// </summary>
        public ICommand OpenResultCommand
        {
            get
            {
                // The command's parameter is the SearchResultViewModel handed to OpenResult; no
                // can-execute method is given.
                return _openResultCommand ?? (_openResultCommand = new RelayCommand<SearchResultViewModel>(OpenResult));
            }
        }


        #endregion
    }

}
