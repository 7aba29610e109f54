namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine
{
    /// <summary>
    /// The protocol of a communication port.
    /// </summary>
    public enum Protocol
    {
        ModbusSlave,
        AsciiReadWrite,
        ModbusIoScanner,
        Tcp
    }
}
