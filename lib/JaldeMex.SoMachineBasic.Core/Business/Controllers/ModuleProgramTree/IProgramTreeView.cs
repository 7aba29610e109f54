using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree
{
    /// <summary>
    /// The program tree view: the tasks, POUs and rungs (application) and the tools (toolbox).
    /// </summary>
    public interface IProgramTreeView
    {
        /// <summary>
        /// Scrolls a node into view.
        /// </summary>
        void BringTreeItemIntoView(object selectedTreeNodeViewModel);

        void SetFocusInApplicationTreeView();

        void SetFocusInToolTreeView();

        /// <summary>
        /// Tells that a subroutine can't be deleted while an element calls it.
        /// </summary>
        void ShowSubroutineDeletionError(string linkedElement);

        /// <summary>
        /// Gets the subroutine chosen by a double click in the last selection, null when none.
        /// </summary>
        Subroutine GetFreePouSelectionByDoubleClick();

        /// <summary>
        /// Asks the user to choose a subroutine; returns the default one when the choice is cancelled.
        /// </summary>
        Subroutine AskFreePouSelection(IEnumerable<Subroutine> subroutines, Subroutine defaultItem);
    }
}
