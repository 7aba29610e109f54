using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog
{
    /// <summary>
    /// The details of the catalog's references, by catalog version: a version holds the details
    /// it changes, and a detail it lacks is that of the latest earlier version.
    /// </summary>
    public class CatalogCustomService : ICatalogCustomService
    {
        private readonly SortedList<Version, IDictionary<string, IDictionary<DetailFields, string>>> _versions =
            new SortedList<Version, IDictionary<string, IDictionary<DetailFields, string>>>();

        /// <summary>
        /// Adds the details of a reference in a catalog version.
        /// </summary>
        public void Add(Version catalogVersion, string reference, IDictionary<DetailFields, string> details)
        {
            IDictionary<string, IDictionary<DetailFields, string>> references;
            if (!this._versions.TryGetValue(catalogVersion, out references))
            {
                references = new Dictionary<string, IDictionary<DetailFields, string>>(StringComparer.OrdinalIgnoreCase);
                this._versions.Add(catalogVersion, references);
            }

            references[reference] = details;
        }

        /// <inheritdoc />
        public string LoadValue(Version catalogVersion, string reference, DetailFields field)
        {
            foreach (var version in this._versions.Where(v => catalogVersion == null || v.Key <= catalogVersion).Reverse())
            {
                IDictionary<DetailFields, string> details;
                string value;
                if (version.Value.TryGetValue(reference ?? string.Empty, out details) && details.TryGetValue(field, out value))
                {
                    return value;
                }
            }

            return null;
        }
    }
}
