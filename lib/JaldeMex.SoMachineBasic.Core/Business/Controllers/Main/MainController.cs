using JaldeMex.Automation.SoMachineBasic.Business.Controllers.BaseControllers;
using JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement.Twido.Macros;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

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
    /// Controller of the main window, on the current project.
    /// </summary>
    public class MainController : BaseController<IMainView>
    {
        /// <summary>
        /// Gets the current project.
        /// </summary>
        public SoMachineBasicProject CurrentProject
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }
    }
}
