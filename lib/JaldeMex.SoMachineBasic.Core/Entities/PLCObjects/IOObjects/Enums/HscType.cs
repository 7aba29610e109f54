namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// The function of a high-speed counter.
    /// </summary>
    public enum HscType
    {
        NotConfigured,
        SinglePhase,
        DualPhase,
        FrequencyMeter
    }
}
