/*
 * Sorts every program tree item type into the kind of tab it belongs to: function, function block,
 * toolbox or application. The class holds no state and offers one static method, so callers need
 * no instance and no call order. The mapping is a single switch whose stacked case labels fall
 * through to one return per group. Any type it does not list ends in a NotImplementedException
 * rather than a fallback tab.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.Converters
{
    using System;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;

    /// <summary>
    /// Declared non-static yet it has no fields, and its only member is static, so creating an
    /// instance gives nothing extra.
    /// </summary>
    public class ProgramTreeItemTypeToTabItemType
    {
        #region Methods

        /// <summary>
        /// Gets its result purely from the enum value, with no lookup or side effects, so the same
        /// input always yields the same tab type; for example TON falls into the second group and
        /// returns FunctionBlock, while Rung returns Application.
        /// </summary>
        public static TabItemTypeEnum ProgramTreeItemToTabItem(ProgramTreeItemType treeItemType)
        {
            switch (treeItemType)
            {
                // Every label from here down to INSERT shares the one return below it, so each of
                // these types, from ST through the table and shift items, opens as a Function tab.
                case ProgramTreeItemType.ST:
                case ProgramTreeItemType.SR:
                case ProgramTreeItemType.TONR:
                case ProgramTreeItemType.RTC:
                case ProgramTreeItemType.ET:
                case ProgramTreeItemType.SEMA:
                case ProgramTreeItemType.HCS:
                case ProgramTreeItemType.DELAY:
                case ProgramTreeItemType.MONOSTABLE:
                case ProgramTreeItemType.PULSE:
                case ProgramTreeItemType.FIFO:
                case ProgramTreeItemType.LIFO:
                case ProgramTreeItemType.FILO:
                case ProgramTreeItemType.PID:
                case ProgramTreeItemType.PIDStd:
                case ProgramTreeItemType.PIDFW:
                case ProgramTreeItemType.BANDOFF:
                case ProgramTreeItemType.COUNTER:
                // COUNTER in capitals is a separate enum member from Counter further down: this
                // one gives Function and the other gives Toolbox, so mind the letter case when
                // editing.
                case ProgramTreeItemType.CLR_RES:
                case ProgramTreeItemType.MUX:
                case ProgramTreeItemType.MUX8:
                case ProgramTreeItemType.MUX16:
                case ProgramTreeItemType.DMUX:
                case ProgramTreeItemType.DMUX8:
                case ProgramTreeItemType.DMUX16:
                case ProgramTreeItemType.SortRow:
                case ProgramTreeItemType.SR_SORT:
                case ProgramTreeItemType.MATH_HW:
                case ProgramTreeItemType.SELECTOR:
                case ProgramTreeItemType.SELECTOR10:
                case ProgramTreeItemType.TABLE_MOVE:
                case ProgramTreeItemType.TABLE_COPY:
                case ProgramTreeItemType.TABLE_SEARCH:
                case ProgramTreeItemType.TABLE_STAT:
                case ProgramTreeItemType.TABLE_FIND_ALL:
                case ProgramTreeItemType.TABLE_SORT:
                case ProgramTreeItemType.TABLE_SORT_MULTKEY:
                case ProgramTreeItemType.SHR:
                case ProgramTreeItemType.SHL:
                case ProgramTreeItemType.SAL:
                case ProgramTreeItemType.SAR :
                case ProgramTreeItemType.SHRB:
                case ProgramTreeItemType.SHLB:
                case ProgramTreeItemType.INSERT:
                    return TabItemTypeEnum.Function;
                // The timers, edge detectors and counters here, plus the four AC_ items, are the
                // only types that yield FunctionBlock.
                case ProgramTreeItemType.TON:
                case ProgramTreeItemType.TOF:
                case ProgramTreeItemType.TP:
                case ProgramTreeItemType.RE:
                case ProgramTreeItemType.FE:
                case ProgramTreeItemType.CTU:
                case ProgramTreeItemType.CTD:
                case ProgramTreeItemType.CTUD:
                case ProgramTreeItemType.AC_C_ACC_IN:
                case ProgramTreeItemType.AC_C_DEC_IN:
                case ProgramTreeItemType.AC_S_DEC_IN:
                case ProgramTreeItemType.AC_S_ACC_IN:
                    return TabItemTypeEnum.FunctionBlock;
                // The objects and tools of the toolbox a double click on an element's address shows.
                case ProgramTreeItemType.DataExchange:
                case ProgramTreeItemType.Variable:
                case ProgramTreeItemType.DataAddress:
                case ProgramTreeItemType.DataCst:
                case ProgramTreeItemType.Timer:
                case ProgramTreeItemType.Counter:
                // ProgramTreeItemType.Function lands in the Toolbox group, not in
                // TabItemTypeEnum.Function, so a name shared by the two enums does not imply the
                // same tab.
                case ProgramTreeItemType.Function:
                case ProgramTreeItemType.Register:
                case ProgramTreeItemType.DoubleRegister:
                case ProgramTreeItemType.Subroutine:
                case ProgramTreeItemType.Stack:
                case ProgramTreeItemType.SCHeader:
                case ProgramTreeItemType.PIDStructure:
                case ProgramTreeItemType.MessageBlock:
                case ProgramTreeItemType.PulseGeneratorFunctionBlock:
                case ProgramTreeItemType.HscFunctionBlock:
                case ProgramTreeItemType.InputWordStatusRegister:
                case ProgramTreeItemType.OutputWordStatusRegister:
                case ProgramTreeItemType.OutputAnalog:
                case ProgramTreeItemType.InputAnalog:
                case ProgramTreeItemType.Input:
                case ProgramTreeItemType.Output:
                case ProgramTreeItemType.System:
                case ProgramTreeItemType.SystemAnalog:
                case ProgramTreeItemType.Stage:
                case ProgramTreeItemType.MacroStep:
                case ProgramTreeItemType.ExtendedInputWordRegister:
                case ProgramTreeItemType.ExtendedOutputWordRegister:
                case ProgramTreeItemType.MappedInputWordRegister:
                case ProgramTreeItemType.MappedOutputWordRegister:
                case ProgramTreeItemType.NetworkInput:
                case ProgramTreeItemType.NetworkOutput:
                case ProgramTreeItemType.NetworkInputWordRegister:
                case ProgramTreeItemType.NetworkOutputWordRegister:
                // Every item from McMotionTaskPto to McWriteParameterPto, nineteen in all, and the
                // messaging items after them also map to Toolbox.
                case ProgramTreeItemType.McMotionTaskPto:
                case ProgramTreeItemType.McPowerPto:
                case ProgramTreeItemType.McMoveAbsolutePto:
                case ProgramTreeItemType.McMoveVelocityPto:
                case ProgramTreeItemType.McMoveRelativePto:
                case ProgramTreeItemType.McHomePto:
                case ProgramTreeItemType.McSetPositionPto:
                case ProgramTreeItemType.McStopPto:
                case ProgramTreeItemType.McHaltPto:
                case ProgramTreeItemType.McReadActualVelocityPto:
                case ProgramTreeItemType.McReadActualPositionPto:
                case ProgramTreeItemType.McReadStsPto:
                case ProgramTreeItemType.McReadMotionStatePto:
                case ProgramTreeItemType.McReadAxisErrorPto:
                case ProgramTreeItemType.McResetPto:
                case ProgramTreeItemType.McTouchProbePto:
                case ProgramTreeItemType.McAbortTriggerPto:
                case ProgramTreeItemType.McReadParameterPto:
                case ProgramTreeItemType.McWriteParameterPto:
                case ProgramTreeItemType.ReadVarBasic:
                case ProgramTreeItemType.WriteVarBasic:
                case ProgramTreeItemType.WriteReadVarBasic:
                case ProgramTreeItemType.SendRecvMsgBasic:
                case ProgramTreeItemType.SendRecvSMS:
                    return TabItemTypeEnum.Toolbox;
                // The editor's own views (a rung, its messages, the cross references) stay with the application tab.
                case ProgramTreeItemType.Rung:
                case ProgramTreeItemType.CrossRef:
                    return TabItemTypeEnum.Application;
                // Any value without a case, including a member added to ProgramTreeItemType later,
                // throws here with the value's name in the message, so a new tree item type needs
                // a case in one of the groups above before it can be converted.
                default : throw new NotImplementedException(string.Format("The program item type {0} is not defined in this converter", treeItemType));
            }
        }
        #endregion
    }
}
