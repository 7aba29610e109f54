using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder
{
    /// <summary>
    /// Look-ups in the elements of a rung.
    /// </summary>
    public static class LadderElementsExtensions
    {
        /// <summary>
        /// Gets the element that covers a cell, or null.
        /// </summary>
        public static LadderElementViewModel GetItemFromCell(this IEnumerable<LadderElementViewModel> elements, int row, int column)
        {
            return elements.FirstOrDefault(e => row >= e.Row && row < e.Row + e.Height && column >= e.Column && column < e.Column + e.Width);
        }
    }
}
