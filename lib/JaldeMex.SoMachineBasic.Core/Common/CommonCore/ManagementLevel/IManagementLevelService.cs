using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel
{
    /// <summary>
    /// Knows the catalog versions of the software and the functional level of each.
    /// </summary>
    public interface IManagementLevelService
    {
        /// <summary>
        /// Tells whether a catalog version can be matched by a catalog version of the software.
        /// </summary>
        bool CheckCatalogCompatibility(Version catalogVersion);

        /// <summary>
        /// Gets the highest catalog version of the software.
        /// </summary>
        Version GetCatalogVersionMax();

        /// <summary>
        /// Gets the highest catalog version of the software not above the given one.
        /// </summary>
        Version GetCatalogCompatibleVersion(Version catalogVersion);

        /// <summary>
        /// Gets the functional level of a catalog version (that of its compatible version).
        /// </summary>
        ManagementLevel GetManagementLevel(Version catalogVersion);

        /// <summary>
        /// Gets the catalog version of a functional level.
        /// </summary>
        Version GetCatalogVersionFromMntLevel(ManagementLevel level);
    }
}
