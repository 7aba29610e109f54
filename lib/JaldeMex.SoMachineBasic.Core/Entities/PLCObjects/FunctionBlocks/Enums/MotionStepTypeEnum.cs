using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums
{
    /// <summary>
    /// The kind of a step of a motion task table; the steps of a multiple-axes table show their
    /// "next step" conditions under their second label.
    /// </summary>
    public enum MotionStepTypeEnum
    {
        [StringValue("MotionStepType_None")]
        None,

        [StringValue("MotionStepType_MoveAbsolute")]
        MoveAbsolute,

        [StringValue("MotionStepType_MoveRelative")]
        MoveRelative,

        [StringValue("MotionStepType_MoveVelocity")]
        MoveVelocity,

        [StringValue("MotionStepType_SetPosition")]
        SetPosition,

        [StringValue("MotionStepType_Halt")]
        Halt,

        MultipleAxes
    }
}
