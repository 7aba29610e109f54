namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// The physical controller whose communication ports are configured.
    /// </summary>
    public interface IPhysicalResource
    {
        /// <summary>
        /// Gets the CPU.
        /// </summary>
        CpuDeviceObject Cpu { get; }
    }
}
