using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop
{
    /// <summary>
    /// The drag of an address from the workspace's grids onto the ladder. The object of the address
    /// (found in the project's object registry) tells the kind of drag; a target is available when the
    /// operand checker accepts the address for its element, and the drop gives the element the address.
    /// </summary>
    public class DragAndDropService : IDragAndDropService
    {
        private string _address;
        private LadderElementViewModel _target;

        public DragAndDropState DragAndDropState { get; private set; }

        public bool IsDraggingConfiguration { get; private set; }

        public bool IsDraggingFunctionBlock { get; private set; }

        /// <summary>
        /// Starts the drag of an address: a function block's, or another object's of the project.
        /// </summary>
        public void InitializeDragObject(string address)
        {
            var plcObject = SoMachineBasicContext.Instance.PlcObjects.GetPlcObject(address, false);
            this._address = plcObject == null ? null : plcObject.Address;
            this._target = null;
            this.IsDraggingFunctionBlock = plcObject is IFunctionBlock;
            this.IsDraggingConfiguration = plcObject != null && !this.IsDraggingFunctionBlock;
            this.DragAndDropState = DragAndDropState.None;
        }

        /// <summary>
        /// The pointer enters a contact or a coil: available when the element takes the address.
        /// </summary>
        public void BeginPreviewDropConfiguration(LadderElementViewModel element)
        {
            this.Preview(this.IsDraggingConfiguration ? element : null);
        }

        /// <summary>
        /// The pointer leaves the element (the target is dropped) or the object is dropped on it (kept for the commit).
        /// </summary>
        public void EndPreviewDropConfiguration(bool apply)
        {
            this.EndPreview(apply);
        }

        /// <summary>
        /// Gives the address to the element dropped on, when it lies in a rung.
        /// </summary>
        public void CommitDropConfiguration(Guid rungId)
        {
            this.Commit(rungId != Guid.Empty);
        }

        public void BeginPreviewDropFunctionBlock()
        {
            this.DragAndDropState = this.IsDraggingFunctionBlock ? DragAndDropState.Available : DragAndDropState.Unavailable;
        }

        /// <summary>
        /// The pointer moves over the rung with the block element made for the drag.
        /// </summary>
        public void DragOverFunctionBlock(LadderElementViewModel element)
        {
            this.Preview(this.IsDraggingFunctionBlock ? element : null);
        }

        public void EndPreviewDropFunctionBlock()
        {
            this.EndPreview(this._target != null);
        }

        /// <summary>
        /// Gives the block's address to the block element dropped, which its rung places.
        /// </summary>
        public void CommitDropFunctionBlock()
        {
            var element = this._target;
            if (element != null && element.ParentRung != null && element.ParentRung.LadderElements.Any(e => e.IsFloating))
            {
                // The block element made for the drag (made again at each cell) carries the address: its rung places it.
                this._target = null;
                element.ParentRung.DropFloatingElements();
                return;
            }

            this.Commit(true);
        }

        private void Preview(LadderElementViewModel element)
        {
            var accepted = element != null && this._address != null && OperandValidator.CheckLadderOperand(element.ElementType, this._address) == null;
            this._target = accepted ? element : null;
            this.DragAndDropState = accepted ? DragAndDropState.Available : DragAndDropState.Unavailable;
        }

        private void EndPreview(bool keepTarget)
        {
            if (!keepTarget || this.DragAndDropState != DragAndDropState.Available)
            {
                this._target = null;
            }

            this.DragAndDropState = DragAndDropState.None;
        }

        private void Commit(bool allowed)
        {
            if (allowed && this._target != null)
            {
                this._target.Address = this._address;
            }

            this._target = null;
        }
    }
}
