namespace JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog
{
    /// <summary>
    /// What a catalog device is on the configuration.
    /// </summary>
    public enum DeviceCategory
    {
        Cpu,
        Cartridge,
        Module
    }
}
