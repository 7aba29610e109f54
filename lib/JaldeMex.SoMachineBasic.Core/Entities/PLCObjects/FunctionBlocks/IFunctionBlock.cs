using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// A function block of the program (a timer, a counter, a drum...): the kind of ladder element it is.
    /// </summary>
    public interface IFunctionBlock
    {
        /// <summary>
        /// Gets the kind of program element of the block.
        /// </summary>
        ProgramElementTypes ProgramElementType { get; }
    }
}
