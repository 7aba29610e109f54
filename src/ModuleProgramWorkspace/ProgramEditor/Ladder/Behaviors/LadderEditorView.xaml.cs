using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Behaviors
{
    public class DrawingElement
    {
        /// <summary>
        /// Get or set the Ladder element.
        /// </summary>
        public LadderElementViewModel Cell
        {
            get;
            set;
        }

        /// <summary>
        /// Get or set the IsVirtualCell state.
        /// </summary>
        public Boolean IsVirtualCell
        {
            get;
            set;
        }

        /// <summary>
        /// Get or set the saved connection state.
        /// </summary>
        public Connections SavedConnections
        {
            get;
            set;
        }

        /// <summary>
        /// Get or set the existing virtual connection state.
        /// </summary>
        public Connections ExistingConnections
        {
            get;
            private set;
        }

        /// <summary>
        /// Get or set the new computed connection state.
        /// </summary>
        public Connections VirtualConnections
        {
            get;
            set;
        }

        /// <summary>
        /// Get or set the row.
        /// </summary>
        public int Row
        {
            get;
            set;
        }

        /// <summary>
        /// Get or set the column.
        /// </summary>
        public int Column
        {
            get;
            set;
        }

        /// <summary>
        /// Create a new instance of <see cref="DrawingElement"/> class.
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <param name="isVirtualCell"><b>true</b> if the cell is virtual else <b>false</b>.</param>
        /// <param name="newVirtualConnections">The new virtual connections.</param>
        /// <param name="savedConnectionState">The saved connection state.</param>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        /// <param name="alreadyAppliedConnections">The connections already updated.</param>
        public DrawingElement(LadderElementViewModel cell, bool isVirtualCell, Connections newVirtualConnections, Connections savedConnectionState, int row, int column, Connections alreadyAppliedConnections = Connections.None)
        {
            Cell = cell;
            IsVirtualCell = isVirtualCell;
            SavedConnections = savedConnectionState;
            ExistingConnections = alreadyAppliedConnections;
            VirtualConnections = newVirtualConnections;
            Row = row;
            Column = column;
        }
    }
}
