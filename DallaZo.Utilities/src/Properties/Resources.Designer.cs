namespace DallaZo.Utilities.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DallaZo.Utilities.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Framing Elements 4D.
        /// </summary>
        internal static string ApplicationData_ProductC47 {
            get {
                return ResourceManager.GetString("ApplicationData_ProductC47", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Smart Details.
        /// </summary>
        internal static string ApplicationData_SubProductC47 {
            get {
                return ResourceManager.GetString("ApplicationData_SubProductC47", resourceCulture);
            }
        }
    }
}
