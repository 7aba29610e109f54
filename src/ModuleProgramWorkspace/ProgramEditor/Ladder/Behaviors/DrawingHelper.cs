using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Behaviors
{
    /// <summary>
    /// Provides helper methods to know if the element drawn is proper or not.
    /// </summary>
    public class DrawingHelper
    {
        /// <summary>
        /// Check if the current progress on drawing is still valid: ordered and contiguous.
        /// </summary>
        /// <param name="row">The row of the cell to check.</param>
        /// <param name="column">The column of the cell to check.</param>
        /// <param name="newCell">The ladder cell to check.</param>
        /// <param name="columnCount">The number of columns.</param>
        /// <returns><b>true</b> if the drawing is valid.</returns>
        public static Boolean IsDrawingMoveValid(int row, int column, LadderCell newCell, int columnCount)
        {
            // not valid
            if (newCell == null)
            {
                return false;
            }

            // get the column and row differences
            int columnDifference = newCell.Column - column;
            int rowDifference = newCell.Row - row;

            switch (FindDrawingDirection(column, row, newCell))
            {
                case DrawingDirection.Down:
                case DrawingDirection.Up:
                    // No vertical drawing at the right-most column.
                    if (column == columnCount - 1)
                    {
                        return false;
                    }
                    break;
            }

            // all drawings must be 'neighbors', so only 1 must retain the value 1.
            return Math.Abs(columnDifference) + Math.Abs(rowDifference) == 1;
        }

        /// <summary>
        /// Returns the direction of the drawing.
        /// </summary>
        /// <param name="previousCell">The previous cell.</param>
        /// <param name="newCell">The new cell.</param>
        /// <returns>The drawing direction.</returns>
        public static DrawingDirection FindDrawingDirection(LadderElementViewModel previousCell, LadderCell newCell)
        {
            // DrawingDirection none if no info available or if new & old cell are the same
            return FindDrawingDirection(previousCell.Column, previousCell.Row, newCell);
        }

        public static DrawingDirection FindDrawingDirection(int column, int row, LadderCell newCell)
        {
            // get the column and row differences
            Int32 columnDifference = newCell.Column - column;
            Int32 rowDifference = newCell.Row - row;

            // check right
            if (columnDifference > 0)
            {
                return DrawingDirection.Right;
            }
            // check left
            if (columnDifference < 0)
            {
                return DrawingDirection.Left;
            }
            // check down
            if (rowDifference > 0)
            {
                return DrawingDirection.Down;
            }
            // check up
            if (rowDifference < 0)
            {
                return DrawingDirection.Up;
            }
            // so the same cell
            return DrawingDirection.None;
        }

        #region Is Drawing Tool

        public static bool IsDrawingTool(ProgramElementTypes tool)
        {
            return tool == ProgramElementTypes.HorizontalLink || tool == ProgramElementTypes.VerticalLink;
        }

        #endregion
    }
}
