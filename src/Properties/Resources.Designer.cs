namespace FleetLauncher.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FleetLauncher.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static string ADB_NOT_FOUND {
            get {
                return ResourceManager.GetString("ADB_NOT_FOUND");
            }
        }
        
        internal static string ERROR {
            get {
                return ResourceManager.GetString("ERROR");
            }
        }
        
        internal static string FAILED_TO_MAKE_SETTINGS_FILE {
            get {
                return ResourceManager.GetString("FAILED_TO_MAKE_SETTINGS_FILE");
            }
        }
        
        internal static string NO_DEVICE_DETECTED {
            get {
                return ResourceManager.GetString("NO_DEVICE_DETECTED");
            }
        }
        
        internal static string SSID_EMPTY {
            get {
                return ResourceManager.GetString("SSID_EMPTY");
            }
        }
    }
}
