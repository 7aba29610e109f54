namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.Converters
{
    using System;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;

    public class ProgramTreeItemTypeToTabItemType
    {
        #region Methods

        public static TabItemTypeEnum ProgramTreeItemToTabItem(ProgramTreeItemType treeItemType)
        {
            switch (treeItemType)
            {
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
                default : throw new NotImplementedException(string.Format("The program item type {0} is not defined in this converter", treeItemType));
            }
        }
        #endregion
    }
}
