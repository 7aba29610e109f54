using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog
{
    /// <summary>
    /// The catalog read from the data file shipped with this assembly (Catalog/Data/Catalog.json):
    /// the catalog versions of the software with the functional level each brings, and the devices.
    /// The file holds the devices of one catalog version, which answers for every version asked.
    /// </summary>
    public class CatalogueService : ICatalogueService, ICatalogCustomService
    {
        private readonly List<Device> _items;
        private readonly Dictionary<string, Device> _devices;

        /// <summary>
        /// Initializes a new instance of the <see cref="CatalogueService"/> class from the shipped data file.
        /// </summary>
        public CatalogueService()
            : this(typeof(CatalogueService).Assembly.GetManifestResourceStream("JaldeMex.SoMachineBasic.Catalog.json"))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CatalogueService"/> class from a data file.
        /// </summary>
        /// <param name="data">The JSON data: the versions and their levels, and the array of devices.</param>
        public CatalogueService(Stream data)
        {
            var options = new JsonSerializerOptions();
            options.Converters.Add(new JsonStringEnumConverter());
            using (data)
            {
                var catalog = JsonSerializer.Deserialize<CatalogData>(data, options);
                this.Versions = catalog.Versions.ToDictionary(v => Version.Parse(v.Key), v => v.Value);
                this._items = catalog.Devices;
                this._devices = this._items.ToDictionary(d => d.Reference);
            }
        }

        /// <summary>
        /// Gets the catalog versions of the software, each with the functional level it brings.
        /// </summary>
        public IDictionary<Version, ManagementLevel> Versions { get; private set; }

        /// <inheritdoc />
        public IEnumerable<Device> GetCatalogueItems()
        {
            return this._items;
        }

        /// <inheritdoc />
        public Device GetCatalogueItem(string reference)
        {
            Device device;
            return reference != null && this._devices.TryGetValue(reference, out device) ? device : null;
        }

        /// <inheritdoc />
        public string LoadValue(Version catalogVersion, string reference, DetailFields field)
        {
            var device = this.GetCatalogueItem(reference);
            string value;
            return device != null && device.Details.TryGetValue(field.ToString(), out value) ? value : null;
        }

        private class CatalogData
        {
            public Dictionary<string, ManagementLevel> Versions { get; set; }

            public List<Device> Devices { get; set; }
        }
    }
}
