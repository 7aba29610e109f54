using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.NewProgramModel.Pou.LinkedToDevice.Task
{
    /// <summary>
    /// The functional levels of the controller under the names the program reads; Grafcet POUs need ExpertIndustrial.
    /// </summary>
    public static class ControllerLevel
    {
        /// <summary>
        /// The level from which Grafcet POUs are allowed.
        /// </summary>
        public const ManagementLevel ExpertIndustrial = ManagementLevel.Level4;
    }
}
