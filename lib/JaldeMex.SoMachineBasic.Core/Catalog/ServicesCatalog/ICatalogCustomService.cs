using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog
{
    /// <summary>
    /// The detail values of the catalog's devices.
    /// </summary>
    public interface ICatalogCustomService
    {
        /// <summary>
        /// Loads a detail value of a device, null when the device has no such value.
        /// </summary>
        /// <param name="catalogVersion">The catalog version asked for.</param>
        /// <param name="reference">The device's reference.</param>
        /// <param name="field">The detail.</param>
        string LoadValue(int catalogVersion, string reference, DetailFields field);
    }
}
