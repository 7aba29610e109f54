using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder
{
    /// <summary>
    /// The size of each kind of ladder element and the view model that shows it.
    /// </summary>
    public static class LadderElementFactory
    {
        public static bool IsFunctionBlock(ProgramElementTypes type)
        {
            return type >= ProgramElementTypes.Timer && type <= ProgramElementTypes.SendRecvSMS;
        }

        /// <summary>
        /// Tells whether a kind is an element that the editor places in a rung (not a tool).
        /// </summary>
        public static bool IsElement(ProgramElementTypes type)
        {
            return (type >= ProgramElementTypes.NormalContact && type <= ProgramElementTypes.ParallelFallingEdgeContact)
                || (type >= ProgramElementTypes.Coil && type <= ProgramElementTypes.HorizontalLink)
                || (type >= ProgramElementTypes.ComparisonBlock && type <= ProgramElementTypes.SendRecvSMS);
        }

        /// <summary>
        /// Gets the number of columns and rows an element of a kind takes.
        /// </summary>
        public static void GetSize(ProgramElementTypes type, out int width, out int height)
        {
            width = 1;
            height = 1;
            if (type == ProgramElementTypes.ComparisonBlock)
            {
                width = 2;
            }
            else if (type == ProgramElementTypes.OperationBlock)
            {
                width = 4;
            }
            else if (IsFunctionBlock(type))
            {
                width = 2;
                height = 3;
            }
        }

        public static LadderElementViewModel Create(LadderEntity entity, RungController rung)
        {
            if (IsFunctionBlock(entity.ElementType))
            {
                return new LadderFunctionBlockViewModel(entity, rung);
            }

            if (entity.ElementType >= ProgramElementTypes.NormalContact && entity.ElementType <= ProgramElementTypes.ResetStepCoil)
            {
                return new LadderContactOrCoilViewModel(entity, rung);
            }

            return new LadderElementViewModel(entity, rung);
        }
    }
}
