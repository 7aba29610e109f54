using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// A function block of the program (a timer, a counter, a drum...): the kind of ladder element it is
    /// and the parameters the ladder shows on it.
    /// </summary>
    public interface IFunctionBlock
    {
        /// <summary>
        /// Gets the kind of program element of the block.
        /// </summary>
        ProgramElementTypes ProgramElementType { get; }

        /// <summary>
        /// Gets the name of the block's type (Timer, Counter...).
        /// </summary>
        string FbTypeId { get; }

        /// <summary>
        /// Gets the parameters of the block.
        /// </summary>
        IEnumerable<IFunctionBlockElement> Parameters { get; }
    }
}
