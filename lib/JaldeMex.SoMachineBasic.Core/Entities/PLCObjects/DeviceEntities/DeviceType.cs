namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// The kind of a device shown on the configuration.
    /// </summary>
    public enum DeviceType
    {
        Cpu,
        Cartridge,
        Extension,
        Expandable,
        CommunicationInterface,
        Inference,
        InferenceRequired
    }
}
