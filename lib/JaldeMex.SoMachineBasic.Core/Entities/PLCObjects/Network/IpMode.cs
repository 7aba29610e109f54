namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network
{
    /// <summary>
    /// How the Ethernet port gets its address.
    /// </summary>
    public enum IpMode
    {
        Dhcp,
        Fixed
    }
}
