namespace ZALNERO.Titan.Suite.Impedance.ImpCommon {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc. Public: the
    ///   impedance controls (ImpUIControls) read the test names and ear images from it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZALNERO.Titan.Suite.Impedance.ImpCommon.Resources", typeof(Resources).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reflex decay.
        /// </summary>
        public static string Decay {
            get {
                return ResourceManager.GetString("Decay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Ear_blue_24x24 {
            get {
                object obj = ResourceManager.GetObject("Ear_blue_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Ear_red_24x24 {
            get {
                object obj = ResourceManager.GetObject("Ear_red_24x24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Entertainment.
        /// </summary>
        public static string Entertainment {
            get {
                return ResourceManager.GetString("Entertainment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ETF non-perforated.
        /// </summary>
        public static string ETF1 {
            get {
                return ResourceManager.GetString("ETF1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ETF perforated.
        /// </summary>
        public static string ETF2 {
            get {
                return ResourceManager.GetString("ETF2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ETF patulous.
        /// </summary>
        public static string ETF3 {
            get {
                return ResourceManager.GetString("ETF3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reflex latency.
        /// </summary>
        public static string Latency {
            get {
                return ResourceManager.GetString("Latency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reflex.
        /// </summary>
        public static string Reflex {
            get {
                return ResourceManager.GetString("Reflex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reflex.
        /// </summary>
        public static string ReflexControl {
            get {
                return ResourceManager.GetString("ReflexControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Swept probe tone.
        /// </summary>
        public static string SPT {
            get {
                return ResourceManager.GetString("SPT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to B.
        /// </summary>
        public static string StringB {
            get {
                return ResourceManager.GetString("StringB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Frequency (kHz).
        /// </summary>
        public static string stringFrequencykHz {
            get {
                return ResourceManager.GetString("stringFrequencykHz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to G.
        /// </summary>
        public static string StringG {
            get {
                return ResourceManager.GetString("StringG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ph.
        /// </summary>
        public static string StringPh {
            get {
                return ResourceManager.GetString("StringPh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pressure (daPa).
        /// </summary>
        public static string stringPressuredaPa {
            get {
                return ResourceManager.GetString("stringPressuredaPa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Y.
        /// </summary>
        public static string StringY {
            get {
                return ResourceManager.GetString("StringY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tympanometry.
        /// </summary>
        public static string Tympanometry {
            get {
                return ResourceManager.GetString("Tympanometry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absorbance.
        /// </summary>
        public static string WBA {
            get {
                return ResourceManager.GetString("WBA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wideband tympanometry.
        /// </summary>
        public static string WBT {
            get {
                return ResourceManager.GetString("WBT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wideband tympanometry 3D.
        /// </summary>
        public static string WBT3DControl {
            get {
                return ResourceManager.GetString("WBT3DControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wideband absorbance.
        /// </summary>
        public static string WBTAbsorbance {
            get {
                return ResourceManager.GetString("WBTAbsorbance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wideband tympanograms.
        /// </summary>
        public static string WBTTripleTympControl {
            get {
                return ResourceManager.GetString("WBTTripleTympControl", resourceCulture);
            }
        }
    }
}
