namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// The signal of an analog channel.
    /// </summary>
    public enum AnalogIoType
    {
        NotUsed,
        Voltage0To10V,
        Current0To20mA,
        Current4To20mA,
        Ntc
    }
}
