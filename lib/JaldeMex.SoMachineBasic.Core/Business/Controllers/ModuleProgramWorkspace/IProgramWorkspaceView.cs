using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The view of the program workspace; it reports what the program refuses.
    /// </summary>
    public interface IProgramWorkspaceView : ICommonView
    {
        /// <summary>
        /// Asks whether the edits of the object configuration are applied (or else cancelled), and does it.
        /// </summary>
        void AskApplyMappingChanges();

        /// <summary>
        /// Shows the configuration part of the workspace (the object grids, the messages, the watch lists).
        /// </summary>
        void ExpandConfiguration();

        /// <summary>
        /// Gives the focus back to the view of the POU edited.
        /// </summary>
        void SetFocusToPouView();

        /// <summary>
        /// Shows the cross references of an object (address or symbol).
        /// </summary>
        void ShowCrossReferences(string elementToSearch);

        /// <summary>Asks the language of a new POU.</summary>
        LanguageType AskPouLanguage();
    }
}
