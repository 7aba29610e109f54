using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Link;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet
{
    /// <summary>
    /// Defines the public contract to implement to define a Grafcet view.
    /// </summary>
    public interface IGrafcetEditorView : IGrafcetView, ICommonView
    {
        /// <summary>
        /// Forces the update of the specified node view model.
        /// </summary>
        /// <param name="node">
        /// The node to update.
        /// </param>
        void InvalidateNode(GrafcetNodeViewModel node);

        /// <summary>
        /// Gets the link by view model.
        /// </summary>
        /// <param name="linkViewModel">
        /// The link view model.
        /// </param>
        /// <returns>
        /// The associated goXam link.
        /// </returns>
        Northwoods.GoXam.Link GetLinkByViewModel(GrafcetLinkViewModel linkViewModel);

        /// <summary>
        /// Gets the links by node view model.
        /// </summary>
        /// <param name="nodeViewModel">
        /// The node view model.
        /// </param>
        /// <returns>
        /// The associated goXam links.
        /// </returns>
        IEnumerable<Northwoods.GoXam.Link> GetLinkByViewModel(GrafcetNodeViewModel nodeViewModel);
    }
}
