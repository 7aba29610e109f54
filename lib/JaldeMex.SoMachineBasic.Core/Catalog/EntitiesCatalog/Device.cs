using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog
{
    /// <summary>
    /// A device of the catalog: its reference, what it is, its family and its detail values.
    /// </summary>
    public class Device
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Device"/> class.
        /// </summary>
        public Device()
        {
            this.Details = new Dictionary<string, string>();
        }

        /// <summary>
        /// Gets or sets the reference.
        /// </summary>
        public string Reference { get; set; }

        /// <summary>
        /// Gets or sets what the device is.
        /// </summary>
        public DeviceCategory Category { get; set; }

        /// <summary>
        /// Gets or sets the family (TM2, TM3, ...).
        /// </summary>
        public string Family { get; set; }

        /// <summary>
        /// Gets or sets the detail values, by <see cref="DetailFields"/> name.
        /// </summary>
        public Dictionary<string, string> Details { get; set; }

        /// <summary>
        /// Gets or sets the functional levels the device takes, or null when the catalog does not bound them.
        /// </summary>
        public CatalogVersion CatalogVersion { get; set; }

        /// <summary>
        /// Gets a detail value as a number, 0 when the device has none.
        /// </summary>
        /// <param name="field">The detail.</param>
        public int GetInt(DetailFields field)
        {
            string value;
            int result;
            return this.Details.TryGetValue(field.ToString(), out value) && int.TryParse(value, out result) ? result : 0;
        }
    }
}
