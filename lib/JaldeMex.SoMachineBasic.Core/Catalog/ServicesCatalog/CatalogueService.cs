using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog
{
    /// <summary>
    /// The catalog read from the data file shipped with this assembly (Catalog/Data/Catalog.json).
    /// The file holds one catalog version, which answers for every version asked.
    /// </summary>
    public class CatalogueService : ICatalogueService, ICatalogCustomService
    {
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
        /// <param name="data">The JSON data: an array of devices.</param>
        public CatalogueService(Stream data)
        {
            var options = new JsonSerializerOptions();
            options.Converters.Add(new JsonStringEnumConverter());
            using (data)
            {
                this._devices = JsonSerializer.Deserialize<List<Device>>(data, options).ToDictionary(d => d.Reference);
            }
        }

        /// <inheritdoc />
        public IEnumerable<Device> GetCatalogueItems()
        {
            return this._devices.Values;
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
    }
}
