namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The software configuration of a project: the behaviour of the CPU.
    /// </summary>
    public class SoftwareConfiguration : EntityBase
    {
        /// <summary>
        /// Gets the behaviour of the CPU.
        /// </summary>
        public CpuBehaviorConfiguration CpuBehavior { get; } = new CpuBehaviorConfiguration();
    }
}
