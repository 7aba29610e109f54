namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// The function of a pulse generator.
    /// </summary>
    public enum PtoTypeEnum
    {
        NotConfigured,
        Pls,
        Pwm,
        Pto,
        FreqGen
    }
}
