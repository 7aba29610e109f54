/*
 * Answers whether a kind of program element is a function block, through one shared instance that
 * passes the question to the ladder element factory.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// Tells which kinds of program elements are function blocks.
    /// </summary>
    public class FunctionBlockFactoryManager
    {
        private static readonly FunctionBlockFactoryManager instance = new FunctionBlockFactoryManager();

        public static FunctionBlockFactoryManager Instance
        {
            get { return instance; }
        }

        public bool IsFunctionBlock(ProgramElementTypes type)
        {
            // The answer comes wholly from LadderElementFactory, so this class keeps no list of
            // its own.
            return LadderElementFactory.IsFunctionBlock(type);
        }
    }
}
