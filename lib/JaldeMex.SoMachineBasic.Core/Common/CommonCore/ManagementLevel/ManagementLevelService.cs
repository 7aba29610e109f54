using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel
{
    /// <summary>
    /// The catalog versions of the software, each with the functional level it brings.
    /// </summary>
    public class ManagementLevelService : IManagementLevelService
    {
        private readonly SortedList<Version, ManagementLevel> _versions = new SortedList<Version, ManagementLevel>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ManagementLevelService"/> class.
        /// </summary>
        /// <param name="catalogVersions">The catalog versions of the software and their levels.</param>
        public ManagementLevelService(IDictionary<Version, ManagementLevel> catalogVersions)
        {
            foreach (var pair in catalogVersions)
            {
                this._versions.Add(Normalize(pair.Key), pair.Value);
            }
        }

        /// <inheritdoc />
        public bool CheckCatalogCompatibility(Version catalogVersion)
        {
            return catalogVersion != null && this.GetCatalogCompatibleVersion(catalogVersion) != null;
        }

        /// <inheritdoc />
        public Version GetCatalogVersionMax()
        {
            return this._versions.Keys.LastOrDefault();
        }

        /// <inheritdoc />
        public Version GetCatalogCompatibleVersion(Version catalogVersion)
        {
            var version = Normalize(catalogVersion);
            return this._versions.Keys.LastOrDefault(v => v <= version);
        }

        /// <inheritdoc />
        public ManagementLevel GetManagementLevel(Version catalogVersion)
        {
            var compatible = catalogVersion == null ? null : this.GetCatalogCompatibleVersion(catalogVersion);
            return compatible == null ? ManagementLevel.Undefined : this._versions[compatible];
        }

        /// <inheritdoc />
        public Version GetCatalogVersionFromMntLevel(ManagementLevel level)
        {
            return this._versions.Where(v => v.Value == level).Select(v => v.Key).FirstOrDefault();
        }

        // Versions are compared on major.minor: a firmware 1.5.2.3 matches the catalog 1.5.
        private static Version Normalize(Version version)
        {
            return new Version(version.Major, Math.Max(version.Minor, 0));
        }
    }
}
