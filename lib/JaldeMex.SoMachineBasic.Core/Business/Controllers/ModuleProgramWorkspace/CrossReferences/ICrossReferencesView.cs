using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences
{
    /// <summary>
    /// The cross references view, as its controller reaches it.
    /// </summary>
    public interface ICrossReferencesView
    {
        /// <summary>Tells that a text is neither an address nor a symbol of the project.</summary>
        void NotifyIncorrectSymbol(string symbol);

        /// <summary>Searches the references of an element.</summary>
        void ShowCrossReferences(string elementToSearch);

        /// <summary>Gets the name shown for a property of an object.</summary>
        string GetPropertyLocalizableName(ProgramTreeItemType treeItemType, string propertyName);
    }
}
