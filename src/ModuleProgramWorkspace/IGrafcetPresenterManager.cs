using System;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.NewProgramViewModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    /// <summary>
    /// Define the shared state manager for grafcet editors.
    /// </summary>
    /// <remarks>
    /// The action from a grafcet editor (zoom, scroll, link selection) should be remembered and automatically applied to 
    /// all grafcet editors. This is the goal of the Grafcet Presenter Manager.
    /// The following variables are share through the grafcet editors :
    /// - Scroll position
    /// - Zoom level
    /// - Selected node.
    /// </remarks>
    public interface IGrafcetPresenterManager
    {
        /// <summary>
        /// Gets the grafcet presenter associated with the grafcet view model.
        /// </summary>
        /// <param name="controller">
        /// The controller.
        /// </param>
        /// <param name="editorView">
        /// editorView
        /// </param>
        /// <param name="forceNewInstance">
        /// The force new instance.
        /// </param>
        /// <returns>
        /// the appropriate grafcet presenter
        /// </returns>
        GrafcetPresenter GetGrafcetPresenter(GrafcetController controller, IGrafcetEditorView editorView, bool forceNewInstance);

        /// <summary>
        /// Gets or sets the zoom that was last applied to a grafcet presenter.
        /// When a grafcet presenter is updated, the latest zoom is retreived and applied to the new grafcet.
        /// This behavior is aimed at preserving the same zoom over all grafcets.
        /// </summary>
        double LastScaleValue { get; set; }
        
        /// <summary>
        /// Gets or sets the scroll position of the last grafcet node that received the focus through user interaction.
        /// When a grafcet presenter is updated, the latest scroll position is retreived and applied to the new grafcet.
        /// This behavior is aimed at preserving the same view over all grafcets.
        /// </summary>
        Point LastPositionValues { get; set; }
        
        /// <summary>
        /// Gets or sets the last Grafcet element within the project that received the focus through user interaction.
        /// When a Grafcet is updated, the latest focused Grafcet Node is retreived and selected the node in the new Grafcet presenter.
        ///  This behavior is aimed at preserving the focus over all grafcets.
        /// </summary>
        Guid LastSelectedGrafcetPou { get; set; }
        Guid GrafcetNodeSelectedId { get; set; }
    }
}
