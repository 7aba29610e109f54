using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// A row of an object configuration grid (a function block or an object of the program), whose
    /// assistant the grid opens.
    /// </summary>
    public interface IDataConfigurationViewModel
    {
        /// <summary>
        /// Gets a value indicating whether the row may be changed while the controller is connected.
        /// </summary>
        bool IsEditableOnline { get; }

        /// <summary>Gets the object of the row.</summary>
        BasePlcObject BaseObject { get; }

        /// <summary>Gets the fault of a field of the row, or null.</summary>
        string this[string columnName] { get; }
    }
}
