namespace JaldeMex.Automation.SoMachineBasic.Business.Resources
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings of the business layer.
    /// </summary>
    public class LocalizationResources
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("JaldeMex.Automation.SoMachineBasic.Business.Resources.LocalizationResources", typeof(LocalizationResources).Assembly);
                }

                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all resource lookups using this class.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Looks up a localized string similar to Step {0} is already defined..
        /// </summary>
        public static string GrafcetStepAlreadyDefined
        {
            get { return ResourceManager.GetString("GrafcetStepAlreadyDefined", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Step {0} is not a valid step number..
        /// </summary>
        public static string GrafcetStepInvalid
        {
            get { return ResourceManager.GetString("GrafcetStepInvalid", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The home page of the operating application is not defined..
        /// </summary>
        public static string OperatingApplicationHomePageNotDefined
        {
            get { return ResourceManager.GetString("OperatingApplicationHomePageNotDefined", Culture); }
        }
    }
}
