namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Enums
{
    /// <summary>
    /// The catalog generations of the devices, oldest first.
    /// </summary>
    public enum ProductCatalog
    {
        TM2,
        TM3
    }
}
