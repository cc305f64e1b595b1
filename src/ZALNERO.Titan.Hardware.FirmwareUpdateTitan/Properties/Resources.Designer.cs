namespace ZALNERO.Titan.Hardware.FirmwareUpdateTitan.Properties {
    using System;
    
    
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
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZALNERO.Titan.Hardware.FirmwareUpdateTitan.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static string DeviceNoConnected {
            get {
                return ResourceManager.GetString("DeviceNoConnected", resourceCulture);
            }
        }
        
        internal static string FirmwareUpgradeFailedLong {
            get {
                return ResourceManager.GetString("FirmwareUpgradeFailedLong", resourceCulture);
            }
        }
        
        internal static string FirmwareUpgradeSucceeded {
            get {
                return ResourceManager.GetString("FirmwareUpgradeSucceeded", resourceCulture);
            }
        }
        
        internal static string OlderFirmwareWarning {
            get {
                return ResourceManager.GetString("OlderFirmwareWarning", resourceCulture);
            }
        }
        
        internal static string OlderFirmwareWarningCaption {
            get {
                return ResourceManager.GetString("OlderFirmwareWarningCaption", resourceCulture);
            }
        }
        
        internal static string String_MessageCaption {
            get {
                return ResourceManager.GetString("String_MessageCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] Titan_MCU {
            get {
                object obj = ResourceManager.GetObject("Titan_MCU", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] Titan_MCU5 {
            get {
                object obj = ResourceManager.GetObject("Titan_MCU5", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] TitanDSP_ABRIS {
            get {
                object obj = ResourceManager.GetObject("TitanDSP_ABRIS", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] TitanDSP_CALIB {
            get {
                object obj = ResourceManager.GetObject("TitanDSP_CALIB", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] TitanDSP_IMP {
            get {
                object obj = ResourceManager.GetObject("TitanDSP_IMP", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] TitanDSP_OAE {
            get {
                object obj = ResourceManager.GetObject("TitanDSP_OAE", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] TitanDSP_TEOAE {
            get {
                object obj = ResourceManager.GetObject("TitanDSP_TEOAE", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static string UpgradeFailed {
            get {
                return ResourceManager.GetString("UpgradeFailed", resourceCulture);
            }
        }
        
        internal static string UpgradeSucceeded {
            get {
                return ResourceManager.GetString("UpgradeSucceeded", resourceCulture);
            }
        }
        
        internal static string UpgradingFirmware {
            get {
                return ResourceManager.GetString("UpgradingFirmware", resourceCulture);
            }
        }
    }
}
