using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping
{
    /// <summary>
    /// Joins the function blocks of the program to the toolbox nodes that configure them: a block
    /// is configured under the node of its own name, but for those named otherwise in the toolbox.
    /// </summary>
    public static class ProgramTreeItemTypeHelper
    {
        private static readonly Dictionary<ProgramElementTypes, ProgramTreeItemType> OtherNames = new Dictionary<ProgramElementTypes, ProgramTreeItemType>
        {
            { ProgramElementTypes.Schedule, ProgramTreeItemType.ScheduleBlock },
            { ProgramElementTypes.Pid, ProgramTreeItemType.Pids },
            { ProgramElementTypes.Pulse, ProgramTreeItemType.PulseGenerators },
            { ProgramElementTypes.ModuleOfPulse, ProgramTreeItemType.PulseGenerators },
            { ProgramElementTypes.FrequencyGenerator, ProgramTreeItemType.PulseGenerators },
            { ProgramElementTypes.ReadVarbasic, ProgramTreeItemType.ReadVarBasic },
            { ProgramElementTypes.WriteVarbasic, ProgramTreeItemType.WriteVarBasic },
            { ProgramElementTypes.WriteReadVarbasic, ProgramTreeItemType.WriteReadVarBasic }
        };

        /// <summary>
        /// Gets the toolbox node of a function block; false for an element that is no function block
        /// or has no node.
        /// </summary>
        public static bool TryGetTreeItemType(ProgramElementTypes elementType, out ProgramTreeItemType treeItemType)
        {
            treeItemType = ProgramTreeItemType.None;
            if (!LadderElementFactory.IsFunctionBlock(elementType))
            {
                return false;
            }

            return OtherNames.TryGetValue(elementType, out treeItemType)
                || Enum.TryParse(elementType.ToString(), out treeItemType);
        }

        /// <summary>
        /// Gets the function block a toolbox node configures; false for a node of no function block.
        /// </summary>
        public static bool TryGetProgramElementType(ProgramTreeItemType treeItemType, out ProgramElementTypes elementType)
        {
            ProgramTreeItemType found;
            elementType = Enum.GetValues(typeof(ProgramElementTypes)).Cast<ProgramElementTypes>()
                .FirstOrDefault(e => TryGetTreeItemType(e, out found) && found == treeItemType);
            return elementType != ProgramElementTypes.None;
        }
    }
}
