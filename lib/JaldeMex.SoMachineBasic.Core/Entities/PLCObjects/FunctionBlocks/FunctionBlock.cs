using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Services.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Entities.BaseObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// A function block of the object configuration; its kind follows from its address (%TM3 is a timer).
    /// </summary>
    public class FunctionBlock : BaseObject, IFunctionBlock
    {
        private static readonly Dictionary<string, ProgramElementTypes> Kinds = new Dictionary<string, ProgramElementTypes>
        {
            { "TM", ProgramElementTypes.Timer },
            { "C", ProgramElementTypes.Counter },
            { "FC", ProgramElementTypes.FastCounter },
            { "HSC", ProgramElementTypes.HighSpeedCounter },
            { "R", ProgramElementTypes.Register },
            { "DR", ProgramElementTypes.Drum },
            { "SBR", ProgramElementTypes.ShiftBitRegister },
            { "SC", ProgramElementTypes.StepCounter },
            { "MSG", ProgramElementTypes.Message },
            { "SCH", ProgramElementTypes.Schedule },
            { "PID", ProgramElementTypes.Pid }
        };

        /// <summary>
        /// Gets the kind of program element of the block, None while its address names no block.
        /// </summary>
        public ProgramElementTypes ProgramElementType
        {
            get
            {
                string prefix;
                int index;
                ProgramElementTypes kind;
                return MappingService.TryParseAddress(this.Address, out prefix, out index) && Kinds.TryGetValue(prefix, out kind)
                    ? kind
                    : ProgramElementTypes.None;
            }
        }
    }
}
