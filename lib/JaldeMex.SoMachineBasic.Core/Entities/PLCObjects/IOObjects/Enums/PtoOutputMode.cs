using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// How a pulse generator drives its two outputs; the string values are the resource keys of their names.
    /// </summary>
    public enum PtoOutputMode
    {
        [StringValue("PtoOutputModePulseDirection")]
        PulseDirection,

        [StringValue("PtoOutputModeClockWiseCounterClockWise")]
        ClockWiseCounterClockWise
    }
}
