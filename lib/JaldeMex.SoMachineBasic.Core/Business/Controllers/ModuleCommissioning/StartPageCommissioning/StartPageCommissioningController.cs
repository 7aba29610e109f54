using System;
using System.IO;
using System.Text.Json;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.StartPageCommissioning
{
    /// <summary>
    /// The commissioning window of the start page: opens an application file (one saved by the
    /// memory management) into the project, to download it, start or initialize the controller
    /// through the connection.
    /// </summary>
    public class StartPageCommissioningController : BaseController<IStartPageCommissioningView>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StartPageCommissioningController"/> class.
        /// </summary>
        public StartPageCommissioningController()
        {
            this.StartPageCommissioningVM = new StartPageCommissioningViewModel();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StartPageCommissioningController"/> class.
        /// </summary>
        public StartPageCommissioningController(ConnectionController connectionController)
            : this()
        {
            this.ConnectionController = connectionController;
        }

        /// <summary>Gets the connection.</summary>
        public ConnectionController ConnectionController { get; private set; }

        /// <summary>Gets the file chosen.</summary>
        public StartPageCommissioningViewModel StartPageCommissioningVM { get; private set; }

        /// <summary>Files can be chosen unless an operation runs.</summary>
        public bool SelectFileCanExecute()
        {
            return !SoMachineBasicContext.Instance.ApplicationContext.OperationInProgress;
        }

        /// <summary>
        /// Asks for an application file and opens it into the project; warns when it can't be read.
        /// </summary>
        public void SelectFileExecute()
        {
            var path = this.AttachedView.GetProjectFilePath();
            if (path == null)
            {
                return;
            }

            PlcApplication application = null;
            try
            {
                application = JsonSerializer.Deserialize<PlcApplication>(File.ReadAllText(path));
            }
            catch (Exception exception) when (exception is JsonException || exception is IOException || exception is UnauthorizedAccessException)
            {
                application = null;
            }

            if (application == null)
            {
                this.AttachedView.WarnThatProjectOpenFail();
                return;
            }

            ApplicationImage.ApplyTo(application, SoMachineBasicContext.Instance.CurrentProject);
            this.StartPageCommissioningVM.FilePath = path;
        }
    }
}
