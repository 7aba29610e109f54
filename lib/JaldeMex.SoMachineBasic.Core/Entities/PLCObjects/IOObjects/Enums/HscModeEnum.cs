namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// The counting modes of a high-speed counter.
    /// </summary>
    public enum HscModeEnum
    {
        PlusMinusCounter,
        TwoPhaseCounter,
        RatioCounter,
        FrequencyFourCounter
    }
}
