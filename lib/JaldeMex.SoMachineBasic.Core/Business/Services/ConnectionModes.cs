namespace JaldeMex.Automation.SoMachineBasic.Business.Services
{
    /// <summary>
    /// The ways to reach a controller.
    /// </summary>
    public enum ConnectionModes
    {
        Usb,
        Ethernet,
        Modem
    }
}
