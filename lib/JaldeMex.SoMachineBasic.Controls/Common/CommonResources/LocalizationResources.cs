using System.Globalization;
using System.Resources;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonResources
{
    /// <summary>
    /// The common localized strings (LocalizationResources.resx beside this file).
    /// </summary>
    public static class LocalizationResources
    {
        private static ResourceManager resourceManager;

        /// <summary>
        /// Gets the resource manager of the strings.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                return resourceManager ?? (resourceManager = new ResourceManager("JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources", typeof(LocalizationResources).Assembly));
            }
        }

        /// <summary>
        /// Gets or sets the culture of the strings.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Looks up a localized string similar to {0} configuration.
        /// </summary>
        public static string assistantIWConfiguration
        {
            get { return ResourceManager.GetString("assistantIWConfiguration", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Filtering.
        /// </summary>
        public static string FilteringUsage
        {
            get { return ResourceManager.GetString("FilteringUsage", Culture); }
        }
    }
}
