using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement.Twido.Macros;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main
{
    /// <summary>
    /// The main window: it holds the modules and moves between them.
    /// </summary>
    public interface IMainView
    {
        /// <summary>
        /// Asks the password of a protection; true when the right one was entered.
        /// </summary>
        bool AskPassword(ProjectProtection protection);

        void NavigateToConnectionView();

        void NavigateToConfigErrorWindow();

        void NavigateToSoftwareErrorWindow();

        void NavigateToDisplayErrorWindow();

        /// <summary>
        /// Shows the configuration of the serial line (where the display is named).
        /// </summary>
        void NavigateToConfigSerialLineWindow();

        void NavigateToTraceView();

        /// <summary>
        /// Gets a value indicating whether the start page is shown.
        /// </summary>
        bool IsStartPageShown { get; }

        void HideStartPage();

        void NavigateToCommissioningWindow();

        void NavigateToSoftwareManagementLevelWindow();

        /// <summary>
        /// Asks which of the macro types found may be converted.
        /// </summary>
        MacroConversionFlag AskMacroTypesAllowedToBeConverted(MacroConversionFlag detectedTypes);
    }

    /// <summary>
    /// Controller of the main window, on the current project: the status of the modules its tabs show.
    /// </summary>
    public class MainController : BaseController<IMainView>
    {
        private readonly PlcViewModel _plcViewModel;
        private MessageLevel _programStatus = MessageLevel.Ok;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainController"/> class: it follows the current
        /// project, the hardware configuration's errors, the program's check and the display's validation.
        /// </summary>
        public MainController()
        {
            var context = SoMachineBasicContext.Instance;
            context.PropertyChanged += (s, e) =>
            {
                this.RaisePropertyChanged("CurrentProject");
                if (e.PropertyName == "CurrentProject")
                {
                    // The project made current has not been checked yet.
                    this._programStatus = MessageLevel.Ok;
                    this.RaisePropertyChanged("ProgramStatus");
                }
            };
            this._plcViewModel = ServiceLocator.Current.GetInstance<HardwareErrorManagementService>().PlcViewModel;
            this._plcViewModel.PropertyChanged += (s, e) => this.RaisePropertyChanged("HardwareStatus");
            context.ApplicationContext.ProgramStatusChanged += (s, e) =>
            {
                this._programStatus = e.MessageLevel;
                this.RaisePropertyChanged("ProgramStatus");
            };

            // The display's validation is the display's status, from the validation made before this controller
            // (the display tab's start load) on.
            context.ApplicationContext.DisplayStatus = DisplayValidatorManager.Instance.MaxDisplayErrorLevel;
            DisplayValidatorManager.Instance.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "MaxDisplayErrorLevel")
                {
                    context.ApplicationContext.DisplayStatus = DisplayValidatorManager.Instance.MaxDisplayErrorLevel;
                }
            };
            context.ApplicationContext.DisplayStatusChanged += (s, e) => this.RaisePropertyChanged("DisplayStatus");
        }

        /// <summary>
        /// Gets the current project.
        /// </summary>
        public SoMachineBasicProject CurrentProject
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }

        /// <summary>
        /// Gets the worst level of the hardware configuration: Error while a device is in error.
        /// </summary>
        public DeviceMessageLevel HardwareStatus
        {
            get { return new ErrorsController(this._plcViewModel).Errors.Any() ? DeviceMessageLevel.Error : DeviceMessageLevel.None; }
        }

        /// <summary>
        /// Gets the worst level of the program's messages at its last check, Ok while the current project is unchecked.
        /// </summary>
        public MessageLevel ProgramStatus
        {
            get { return this._programStatus; }
        }

        /// <summary>
        /// Gets the worst level of the display's validation.
        /// </summary>
        public DeviceMessageLevel DisplayStatus
        {
            get { return SoMachineBasicContext.Instance.ApplicationContext.DisplayStatus; }
        }
    }
}
