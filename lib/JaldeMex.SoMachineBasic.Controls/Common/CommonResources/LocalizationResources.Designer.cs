namespace JaldeMex.Automation.SoMachineBasic.Common.CommonResources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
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
        ///   Overrides the current thread's CurrentUICulture property for all resource lookups.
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
        ///   Looks up a localized string similar to {0} - .
        /// </summary>
        public static string PouIndexTemplate {
            get {
                return ResourceManager.GetString("PouIndexTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}.
        /// </summary>
        public static string PouIndexWithoutNameTemplate {
            get {
                return ResourceManager.GetString("PouIndexWithoutNameTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Step {0} - .
        /// </summary>
        public static string GrafcetStepIndexTemplate {
            get {
                return ResourceManager.GetString("GrafcetStepIndexTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Transitions.
        /// </summary>
        public static string TransitionNodeName {
            get {
                return ResourceManager.GetString("TransitionNodeName", resourceCulture);
            }
        }
    }
}
