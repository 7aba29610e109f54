namespace JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog
{
    /// <summary>
    /// Fields of a catalog reference's details.
    /// </summary>
    public enum DetailFields
    {
        M,
        Mw,
        NbRetainBits,
        NbRetainBytes
    }
}
