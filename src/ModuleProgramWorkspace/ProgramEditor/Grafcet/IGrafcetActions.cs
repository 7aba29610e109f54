using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet
{
    /// <summary>
    /// Defines the actions provided by the grafcet editor to the grafcet view models.
    /// </summary>
    public interface IGrafcetActions
    {
        /// <summary>
        /// Returns the view model associated with a grafcet element.
        /// </summary>
        /// <param name="element">
        /// The element
        /// </param>
        /// <returns>
        /// the view model associated with a grafcet element
        /// </returns>
        GrafcetNodeViewModel GetViewModel(IGrafcetElement element);

        /// <summary>
        /// Creates a new link between two view models.
        /// </summary>
        /// <param name="from">
        /// The origin of the link.
        /// </param>
        /// <param name="to">
        /// The target of the link.
        /// </param>
        void AddLink(GrafcetPortViewModel from, GrafcetPortViewModel to);

        /// <summary>
        /// Removes an existing link between two view models.
        /// </summary>
        /// <param name="fromPort">
        /// The origin of the link.
        /// </param>
        void RemoveLink(GrafcetPortViewModel fromPort);

        /// <summary>
        /// Requests that a node invalidates itself.
        /// </summary>
        /// <param name="instigationElement">
        /// The originator of the update to prevent circular infinite recursion.
        /// </param>
        void RequestUpdate(GrafcetNodeViewModel instigationElement);

        /// <summary>
        /// Forces the redisplay of a selected node.
        /// </summary>
        /// <param name="nodeToRedraw">
        /// The node to redraw.
        /// </param>
        void ForceRedraw(GrafcetNodeViewModel nodeToRedraw);

        /// <summary>
        /// Finds the elements from the provided node.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the element to find
        /// </typeparam>
        /// <param name="viewModelToStart">
        /// The start element.
        /// </param>
        /// <param name="typeToFind">
        /// The type to find.
        /// </param>
        /// <returns>
        /// The elements found.
        /// </returns>
        IList<T> FindElementsFrom<T>(GrafcetNodeViewModel viewModelToStart, GrafcetElementType typeToFind) where T : GrafcetNodeViewModel;

        /// <summary>
        /// Finds the elements to the provided node.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the element to find
        /// </typeparam>
        /// <param name="viewModelToStart">
        /// The start element.
        /// </param>
        /// <param name="typeToFind">
        /// The type to find.
        /// </param>
        /// <returns>
        /// The elements found.
        /// </returns>
        IList<T> FindElementsTo<T>(GrafcetNodeViewModel viewModelToStart, GrafcetElementType typeToFind) where T : GrafcetNodeViewModel;

        /// <summary>
        /// Ensure that all grafcet editors will display the same names to a specific grafcet element by requesting their managing editor view to refresh.
        /// We update consistency through all grafcet editors as it may happen at any time that a modification is performed because by modification the code generation
        /// manager will regenerate variables.
        /// It may cause infinite recursive loop if step names are like variables names. So we have to break the recursion ourself.
        /// </summary>
        void ValidateStepNumberConsistency();

        /// <summary>
        /// Update the location of the specified transition (for macro insertion).
        /// </summary>
        /// <param name="transition">
        /// The transition to update.
        /// </param>
        /// <param name="row">
        /// The new row location.
        /// </param>
        /// <param name="column">
        /// The new column location.
        /// </param>
        void UpdateTransitionLocation(GrafcetTransition transition, int row, int column);

        /// <summary>
        /// Gets a value indicating whether the layout can be updated or not.
        /// </summary>
        bool CanUpdateLayout { get; }

        /// <summary>
        /// Forces a block update of the layout.
        /// </summary>
        void StackCannotUpdateLayout();

        /// <summary>
        /// Removes a block update of the layout.
        /// </summary>
        void UnstackCannotUpdateLayout();

        /// <summary>
        /// Sets the grafcet editor view to use in the context of forceful redrawing and other requests.
        /// </summary>
        /// <param name="editorView">The editor view to apply.</param>
        void SetGrafcetEditorView(IGrafcetEditorView editorView);
    }
}
