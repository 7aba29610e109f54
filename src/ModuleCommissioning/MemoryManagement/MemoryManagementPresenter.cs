using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.MemoryManagement;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Popups;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.MemoryManagement
{
    /// <summary>
    /// Memory management module
    /// </summary>
    public class MemoryManagementPresenter : MemoryManagementController
    {
        #region Properties

        /// <summary>
        /// Single shared instance
        /// </summary>
        private static MemoryManagementPresenter _instance;

        #region Commands

        /// <summary>
        /// Command Read/Write in PLC
        /// </summary>
        private ICommand _memoryManagementActionCommand;

        /// <summary>
        /// Gets command to read/write in PLC (after we check if informations are OK)
        /// </summary>
        public ICommand MemoryManagementActionCommand
        {
            get
            {
                if (_memoryManagementActionCommand == null)
                {
                    _memoryManagementActionCommand =
                        new RelayCommand(MemoryManagementActionCommandExecute, MemoryManagementActionCommandCanExecute);
                }
                return _memoryManagementActionCommand;
            }
        }

        /// <summary>
        /// Command Reset folder & File names
        /// </summary>
        private ICommand _resetCommand;

        /// <summary>
        /// Gets command to reset folder & file name
        /// </summary>
        public ICommand ResetCommand
        {
            get
            {
                if (_resetCommand == null)
                {
                    _resetCommand = new RelayCommand(ResetCommandExecute, ResetCommandCanExecute);
                }
                return _resetCommand;
            }
        }

        /// <summary>
        /// Command ChangeDestinationFolder
        /// </summary>
        private ICommand _changeFilePathCommand;

        /// <summary>
        /// Gets command to change the destiantion folder of source file
        /// </summary>
        public ICommand ChangeFilePathCommand
        {
            get
            {
                if (_changeFilePathCommand == null)
                {
                    _changeFilePathCommand = new RelayCommand(ChangeFilePathCommandExecute, ChangeFilePathCommandCanExecute);
                }
                return _changeFilePathCommand;
            }
        }

        /// <summary>
        /// Command ChangeSourceFolder
        /// </summary>
        private ICommand _changeFolderPathCommand;

        /// <summary>
        /// Gets command to change the destiantion folder of source file
        /// </summary>
        public ICommand ChangeFolderPathCommand
        {
            get
            {
                if (_changeFolderPathCommand == null)
                {
                    _changeFolderPathCommand = new RelayCommand(
                        ChangeFolderPathCommandExecute,
                        ChangeFilePathCommandCanExecute);
                }
                return _changeFolderPathCommand;
            }
        }

        /// <summary>
        /// command ChangeSourceFileName
        /// </summary>
        private ICommand _changeFirmwarePathCommand;

        /// <summary>
        /// Gets command to change the source file
        /// </summary>
        public ICommand ChangeFirmwarePathCommand
        {
            get
            {
                if (_changeFirmwarePathCommand == null)
                {
                    _changeFirmwarePathCommand =
                        new RelayCommand(ChangeFirmwarePathCommandExecute, ChangeFirmwarePathCommandCanExecute);
                }
                return _changeFirmwarePathCommand;
            }
        }

        /// <summary>
        /// Command Close window
        /// </summary>
        private ICommand _closeCommand;

        /// <summary>
        /// Gets command Close window
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new RelayCommand(base.CloseCommandExecute, CloseCommandCanExecute));
            }
        }

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the MemoryManagementPresenter class.
        /// </summary>
        public MemoryManagementPresenter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the MemoryManagementPresenter class.
        /// </summary>
        /// <param name="connectionController">ConnectionController object</param>
        public MemoryManagementPresenter(ConnectionController connectionController)
            : base(connectionController)
        {
        }

        #endregion

        #region Methods

        public static MemoryManagementPresenter Instance
        {
            get
            {
                return _instance ?? (_instance = new MemoryManagementPresenter());
            }
        }

        /// <summary>
        /// Called when [view loaded].
        /// </summary>
        /// <param name="memoryManagementView">The memory management view.</param>
        public void OnViewLoaded(IMemoryManagementView memoryManagementView)
        {
            AttachedView = memoryManagementView;
        }

        #endregion
    }
}
