namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// The pages of a high-speed counter's assistant, by the counter's function.
    /// </summary>
    public enum HscViewModelTypeEnum
    {
        NotConfigured,
        FrequencyMeter,
        MonitoringViewModel,
        ReadinessSettingsViewModel,
        RealTimeDataViewModel,
        DebugViewModel
    }
}
