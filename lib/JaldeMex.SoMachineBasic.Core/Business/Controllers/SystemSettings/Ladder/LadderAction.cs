/*
 * Lists the ladder editor actions a shortcut can be bound to: each contact kind with a parallel
 * variant, coils, subroutine calls and jumps, lines, blocks, branches, erasing, free drawing, and
 * the menus and actions that add blocks.
 */
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder
{
    /// <summary>
    /// The actions of the ladder editor that a shortcut runs.
    /// </summary>
    public enum LadderAction
    {
        NormallyOpenContact,
        ParallelNormallyOpenContact,
        NormallyClosedContact,
        ParallelNormallyClosedContact,
        RisingEdgeContact,
        ParallelRisingEdgeContact,
        FallingEdgeContact,
        ParallelFallingEdgeContact,
        NotOperator,
        Coil,
        NegatedCoil,
        SetCoil,
        ResetCoil,
        SetStepCoil,
        ResetStepCoil,
        CallSubroutine,
        JumpToLabel,
        HorizontalLine,
        VerticalLine,
        ComparisonBlock,
        OperationBlock,
        OpenBranch,
        CloseBranch,
        /// <summary>
        /// Branch mode has separate on and off actions, so each can get its own shortcut.
        /// </summary>
        BranchModeOn,
        BranchModeOff,
        Eraser,
        FreeDrawing,
        OpenFunctionBlocksMenu,
        OpenOperationsMenu,
        OpenCoilsMenu,
        AddFunctionBlock,
        AddXor,
        AddOther
    }
}
