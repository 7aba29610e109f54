using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums
{
    /// <summary>
    /// What ends a step of a motion task table and starts the next one (MotionStepNextEnumConverter
    /// shows the second label of a multiple-axes table's steps).
    /// </summary>
    public enum MotionStepNextEnum
    {
        [StringValue("MotionStepNext_Done")]
        Done,

        [StringValue("MotionStepNext_BlendingPrevious")]
        BlendingPrevious,

        [StringValue("MotionStepNext_Delay")]
        Delay,

        [StringValue("MotionStepNext_SwEvent")]
        SwEvent,

        [StringValue("MotionStepNext_ProbeInputEvent")]
        ProbeInputEvent
    }
}
