using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop
{
    /// <summary>
    /// Whether the object dragged may be dropped where the pointer is.
    /// </summary>
    public enum DragAndDropState
    {
        None,
        Available,
        Unavailable
    }

    /// <summary>
    /// The drag of an object of the workspace's grids (its address) onto the ladder: an object of the
    /// configuration becomes the operand of a contact or coil, a function block the operand of the block
    /// element made for the drag.
    /// </summary>
    public interface IDragAndDropService
    {
        DragAndDropState DragAndDropState { get; }

        bool IsDraggingConfiguration { get; }

        bool IsDraggingFunctionBlock { get; }

        void InitializeDragObject(string address);

        void BeginPreviewDropConfiguration(LadderElementViewModel element);

        void EndPreviewDropConfiguration(bool apply);

        void CommitDropConfiguration(Guid rungId);

        void BeginPreviewDropFunctionBlock();

        void DragOverFunctionBlock(LadderElementViewModel element);

        void EndPreviewDropFunctionBlock();

        void CommitDropFunctionBlock();
    }
}
