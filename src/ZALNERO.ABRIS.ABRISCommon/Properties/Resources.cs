/*
 * Strongly typed access to this module's embedded string resources. Each property looks up its key
 * through one shared, lazily created ResourceManager, using whatever culture Culture holds.
 * ABRISConstants uses these strings to build localized transducer and stimulus names. The class is
 * produced by the resource builder, so edits belong in the resource file; regenerating overwrites
 * this code.
 */
namespace ZALNERO.ABRIS.ABRISCommon.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        /// <summary>
        /// Created on first use and reused afterwards.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null until it is set; a null culture makes GetString fall back to the current UI
        /// culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // ReferenceEquals sidesteps any overloaded equality. The manager is built only
                // when the first accessor runs, from the base name of the resource embedded in
                // this assembly.
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZALNERO.ABRIS.ABRISCommon.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Returned unchanged whether or not a plural is requested.
        /// </summary>
        internal static string String_B71 {
            get {
                // GetString returns null when the key is missing for this culture and its
                // fallbacks.
                return ResourceManager.GetString("String_B71", resourceCulture);
            }
        }
        
        internal static string String_BERAPhone {
            get {
                return ResourceManager.GetString("String_BERAPhone", resourceCulture);
            }
        }
        
        internal static string String_Chirp {
            get {
                return ResourceManager.GetString("String_Chirp", resourceCulture);
            }
        }
        
        internal static string String_Click {
            get {
                return ResourceManager.GetString("String_Click", resourceCulture);
            }
        }
        
        /// <summary>
        /// Pairs like this one are chosen by the plural flag of GetTransducerTypeStr.
        /// </summary>
        internal static string String_EarCup {
            get {
                return ResourceManager.GetString("String_EarCup", resourceCulture);
            }
        }
        
        internal static string String_EarCups {
            get {
                return ResourceManager.GetString("String_EarCups", resourceCulture);
            }
        }
        
        /// <summary>
        /// Shared by TDH39 and DD45.
        /// </summary>
        internal static string String_Headset {
            get {
                return ResourceManager.GetString("String_Headset", resourceCulture);
            }
        }
        
        internal static string String_Headsets {
            get {
                return ResourceManager.GetString("String_Headsets", resourceCulture);
            }
        }
        
        internal static string String_HILOChirp {
            get {
                return ResourceManager.GetString("String_HILOChirp", resourceCulture);
            }
        }
        
        internal static string String_INCOMPLETE {
            get {
                return ResourceManager.GetString("String_INCOMPLETE", resourceCulture);
            }
        }
        
        internal static string String_Insert {
            get {
                return ResourceManager.GetString("String_Insert", resourceCulture);
            }
        }
        
        internal static string String_Inserts {
            get {
                return ResourceManager.GetString("String_Inserts", resourceCulture);
            }
        }
        
        internal static string String_NBChirp {
            get {
                return ResourceManager.GetString("String_NBChirp", resourceCulture);
            }
        }
        
        internal static string String_PASS {
            get {
                return ResourceManager.GetString("String_PASS", resourceCulture);
            }
        }
        
        /// <summary>
        /// Used for the IOW transducer.
        /// </summary>
        internal static string String_Probe {
            get {
                return ResourceManager.GetString("String_Probe", resourceCulture);
            }
        }
        
        internal static string String_REFER {
            get {
                return ResourceManager.GetString("String_REFER", resourceCulture);
            }
        }
        
        /// <summary>
        /// Appended straight after a chirp name, with no separator, when the registered mark is
        /// requested.
        /// </summary>
        internal static string String_RegistratedMark {
            get {
                return ResourceManager.GetString("String_RegistratedMark", resourceCulture);
            }
        }
    }
}
