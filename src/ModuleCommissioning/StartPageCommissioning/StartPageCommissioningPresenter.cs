/*
 * Exposes the commissioning start page's actions as bindable commands, each a RelayCommand built
 * on first read and cached in its field so bindings keep getting the same instance. File selection
 * uses the SelectFileExecute and SelectFileCanExecute handlers reached through the base class.
 * Start, stop, download and initialize delegate both execution and availability to the
 * ConnectionController that the base class exposes. The start page view creates this presenter
 * with the parameterless constructor and makes it its DataContext.
 */
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.StartPageCommissioning;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.StartPageCommissioning
{
    /// <summary>
    /// Commissioning start page presenter.
    /// </summary>
    public class StartPageCommissioningPresenter : StartPageCommissioningController
    {

        #region Fields

        /// <summary>
        /// Store the command for file selection.
        /// </summary>
        private ICommand _selectFileCommand;

        /// <summary>
        /// Store the command to start controller.
        /// </summary>
        private ICommand _startControllerCommand;

        /// <summary>
        /// Cache fields for the stop, download and initialize commands; each stays null until its
        /// property is first read.
        /// </summary>
        private ICommand _stopControllerCommand;
        private ICommand _downloadCommand;
        private ICommand _initializeControllerCommand;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="StartPageCommissioningPresenter"/> class.
        /// </summary>
        public StartPageCommissioningPresenter()
        {
        }

        /// <summary>
        /// Hands the given connection controller to the base class, which is where the command
        /// properties read ConnectionController from.
        /// </summary>
        public StartPageCommissioningPresenter(ConnectionController connectionController)
            : base(connectionController)
        {
        }

        #endregion

        /// <summary>
        /// Get the command for file selection.
        /// </summary>
        public ICommand SelectFileCommand
        {
            get { return _selectFileCommand ?? (_selectFileCommand = new RelayCommand(SelectFileExecute, SelectFileCanExecute)); }
        }

        public ICommand StartControllerCommand
        {
            // The method groups capture the ConnectionController instance present on the first
            // read, so the cached command keeps calling that instance.
            get { return _startControllerCommand ?? (_startControllerCommand = new RelayCommand(ConnectionController.RunCommandExecute, ConnectionController.RunCommandCanExecute)); }
        }

        public ICommand StopControllerCommand
        {
            get { return _stopControllerCommand ?? (_stopControllerCommand = new RelayCommand(ConnectionController.StopCommandExecute, ConnectionController.StopCommandCanExecute)); }
        }

        public ICommand DownloadCommand
        {
            get { return _downloadCommand ?? (_downloadCommand = new RelayCommand(ConnectionController.DownloadCommandExecute, ConnectionController.DownloadCommandCanExecute)); }
        }

        public ICommand InitializeControllerCommand
        {
            // Availability comes from InitializeCommandCanExecute, so the bound control is enabled
            // or disabled by the connection controller.
            get { return _initializeControllerCommand ?? (_initializeControllerCommand = new RelayCommand(ConnectionController.InitializeCommandExecute, ConnectionController.InitializeCommandCanExecute)); }
        }
    }
}
