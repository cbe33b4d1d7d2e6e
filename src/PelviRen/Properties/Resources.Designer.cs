namespace PelviRen.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("PelviRen.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static string LabelCheckInstrumentConnected {
            get {
                return ResourceManager.GetString("LabelCheckInstrumentConnected");
            }
        }
        
        internal static string LabelPortClosed {
            get {
                return ResourceManager.GetString("LabelPortClosed");
            }
        }
        
        internal static string LabelTimeout {
            get {
                return ResourceManager.GetString("LabelTimeout");
            }
        }
        
        internal static string LabelWarning {
            get {
                return ResourceManager.GetString("LabelWarning");
            }
        }
    }
}
