namespace JaldeMex.Automation.SoMachineBasic.Common.CommonResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class LocalizationResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal LocalizationResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources", typeof(LocalizationResources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to |*.json.
        /// </summary>
        public static string ProjectExtensionFilter {
            get {
                return ResourceManager.GetString("ProjectExtensionFilter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The project could not be opened..
        /// </summary>
        public static string dlgMsgAlreadyOpennedProject {
            get {
                return ResourceManager.GetString("dlgMsgAlreadyOpennedProject", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        public static string warningMessageTitle {
            get {
                return ResourceManager.GetString("warningMessageTitle", resourceCulture);
            }
        }
    }
}
