namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// Whether a pulse train output can be configured, and what prevents it.
    /// </summary>
    public enum PtoAvailability
    {
        Available,
        NotConfigurableBecauseOfCwCcw,
        NotConfigurableBecauseHsc1IsFrequencyMeter,
        NotConfigurableBecauseHsc3IsConfigured
    }
}
