using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder
{
    /// <summary>
    /// The pins of each kind of function block of the ladder: its inputs, drawn on its left side, and its
    /// outputs, drawn on its right side (a timer's IN and Q). A kind not described has none.
    /// </summary>
    public static class FunctionBlockPins
    {
        private static readonly string[] None = new string[0];

        private static readonly Dictionary<ProgramElementTypes, string[][]> Pins = new Dictionary<ProgramElementTypes, string[][]>
        {
            { ProgramElementTypes.Timer, new[] { new[] { "IN" }, new[] { "Q" } } }
        };

        /// <summary>
        /// Gets the inputs of a kind of block, from the top.
        /// </summary>
        public static IList<string> GetInputs(ProgramElementTypes type)
        {
            string[][] pins;
            return Pins.TryGetValue(type, out pins) ? pins[0] : None;
        }

        /// <summary>
        /// Gets the outputs of a kind of block, from the top.
        /// </summary>
        public static IList<string> GetOutputs(ProgramElementTypes type)
        {
            string[][] pins;
            return Pins.TryGetValue(type, out pins) ? pins[1] : None;
        }
    }
}
