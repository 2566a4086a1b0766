namespace Garranix.Tools.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Garranix.Tools.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ACA {
            get {
                return ResourceManager.GetString("ACA", resourceCulture);
            }
        }
        
        internal static string ConfigModelDb {
            get {
                return ResourceManager.GetString("ConfigModelDb", resourceCulture);
            }
        }
        
        internal static string ConfigReportServer {
            get {
                return ResourceManager.GetString("ConfigReportServer", resourceCulture);
            }
        }
        
        internal static string ConfigTempDb {
            get {
                return ResourceManager.GetString("ConfigTempDb", resourceCulture);
            }
        }
        
        internal static string CreateWindowsSQLUser {
            get {
                return ResourceManager.GetString("CreateWindowsSQLUser", resourceCulture);
            }
        }
        
        internal static string EnableBackupCompression {
            get {
                return ResourceManager.GetString("EnableBackupCompression", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap icon_busy {
            get {
                object obj = ResourceManager.GetObject("icon_busy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_failed {
            get {
                object obj = ResourceManager.GetObject("icon_failed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_success {
            get {
                object obj = ResourceManager.GetObject("icon_success", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string removeMaintenance {
            get {
                return ResourceManager.GetString("removeMaintenance", resourceCulture);
            }
        }
        
        internal static string removeVssMaintenance {
            get {
                return ResourceManager.GetString("removeVssMaintenance", resourceCulture);
            }
        }
        
        internal static string SetUp_ServerMemory {
            get {
                return ResourceManager.GetString("SetUp_ServerMemory", resourceCulture);
            }
        }
        
        internal static string SheduleMaintenance {
            get {
                return ResourceManager.GetString("SheduleMaintenance", resourceCulture);
            }
        }
        
        internal static string SheduleVSSMaintenance {
            get {
                return ResourceManager.GetString("SheduleVSSMaintenance", resourceCulture);
            }
        }
        
        internal static string Sql2k8R2Config {
            get {
                return ResourceManager.GetString("Sql2k8R2Config", resourceCulture);
            }
        }
        
        internal static string VSS {
            get {
                return ResourceManager.GetString("VSS", resourceCulture);
            }
        }
    }
}
