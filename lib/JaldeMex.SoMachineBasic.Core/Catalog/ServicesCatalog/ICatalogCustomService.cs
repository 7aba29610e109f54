using System;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog
{
    /// <summary>
    /// Reads the details of the catalog's references.
    /// </summary>
    public interface ICatalogCustomService
    {
        /// <summary>
        /// Gets a detail of a reference in a catalog version, null when the catalog lacks it.
        /// </summary>
        string LoadValue(Version catalogVersion, string reference, DetailFields field);
    }
}
