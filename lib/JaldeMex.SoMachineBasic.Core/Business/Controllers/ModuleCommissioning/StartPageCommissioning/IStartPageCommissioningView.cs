using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.ProjectManagement.Twido.Macros;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.StartPageCommissioning
{
    /// <summary>
    /// The commissioning window of the start page.
    /// </summary>
    public interface IStartPageCommissioningView : ICommonView, IUserNotification
    {
        /// <summary>Asks for an application file, null when none is chosen.</summary>
        string GetProjectFilePath();

        /// <summary>Tells that the file chosen could not be opened.</summary>
        void WarnThatProjectOpenFail();

        MacroConversionFlag AskMacroTypesAllowedToBeConverted(MacroConversionFlag detectedTypes);
    }
}
