using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog
{
    /// <summary>
    /// Questions asked of a catalog device.
    /// </summary>
    public static class CatalogHelper
    {
        /// <summary>
        /// Gets the number of serial lines of a device, 0 for none or an unknown device.
        /// </summary>
        public static int GetSerialLineNumber(Device device)
        {
            return device == null ? 0 : device.GetInt(DetailFields.serialline);
        }

        /// <summary>
        /// Tells whether a device is a cartridge.
        /// </summary>
        public static bool IsCartridge(Device device)
        {
            return device != null && device.Category == DeviceCategory.Cartridge;
        }

        /// <summary>
        /// Tells whether a device is of the TM2 family.
        /// </summary>
        public static bool IsTM2(Device device)
        {
            return device != null && device.Family == "TM2";
        }

        /// <summary>
        /// Tells whether a device is of the TM3 family.
        /// </summary>
        public static bool IsTM3(Device device)
        {
            return device != null && device.Family == "TM3";
        }
    }
}
