/*
 * Names the text edit that holds undo and redo back. UndoRedoService sets its reason from a text
 * box's edition event and allows undo and redo only while it is None.
 */
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    /// <summary>
    /// Why the undo/redo service is suspended: which text is being edited.
    /// </summary>
    public enum SuspendReason
    {
        /// <summary>
        /// As the first member, None is the default value, so a new service starts unsuspended.
        /// </summary>
        None,
        Name_Pou,
        Description_Pou,
        Name_Rung,
        Description_Rung,
        Renumber_Rung,
        ModuleProgramTreeOnSelectedTreeViewItemHasChanged,
        EditLocalRadixValue,
        EditLocalFormatValue,
        EditGlobalRadixValue,
        EditGlobalFormatValue,
        EditGlobalMultiFormatValue,
        EditGlobalNotSupportOnlineModification,
        Instruction_LD_ElementViewModel,
        Instruction_EN_ElementViewModel,
        Instruction_ENO_ElementViewModel,
        Instruction_Name,
        Instruction_Comment
    }
}
