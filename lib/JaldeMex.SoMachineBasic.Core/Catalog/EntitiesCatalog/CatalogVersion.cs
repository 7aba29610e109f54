using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog
{
    /// <summary>
    /// The functional levels a device of the catalog takes, from the lowest to the highest.
    /// </summary>
    public class CatalogVersion
    {
        /// <summary>Gets or sets the lowest functional level of the device.</summary>
        public ManagementLevel MinLevel { get; set; }

        /// <summary>Gets or sets the highest functional level of the device.</summary>
        public ManagementLevel MaxLevel { get; set; }
    }
}
