using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog
{
    /// <summary>
    /// The devices of the catalog.
    /// </summary>
    public interface ICatalogueService
    {
        /// <summary>
        /// Gets every device of the catalog.
        /// </summary>
        IEnumerable<Device> GetCatalogueItems();

        /// <summary>
        /// Gets the device of a reference, null when the catalog has none.
        /// </summary>
        Device GetCatalogueItem(string reference);
    }
}
