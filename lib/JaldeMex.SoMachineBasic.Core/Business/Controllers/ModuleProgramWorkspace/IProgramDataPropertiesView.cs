using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// A view of the program's objects that can show one of them.
    /// </summary>
    public interface IProgramDataPropertiesView
    {
        /// <summary>Scrolls to an object and selects it.</summary>
        void BringItemIntoView(IDataConfigurationViewModel item);
    }
}
