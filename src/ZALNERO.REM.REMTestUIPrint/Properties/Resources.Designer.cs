namespace ZALNERO.REM.REMTestUIPrint.Properties {
    
    
    /// <summary>
    ///   Een sterk getypte resourceklasse voor het opzoeken van gelokaliseerde tekenreeksen enz.
    /// </summary>
    // Deze klasse is automatisch gegenereerd door de klasse StronglyTypedResourceBuilder
    // met behulp van een hulpprogramma zoals ResGen of Visual Studio.
    // Als u een lid wilt toevoegen of verwijderen, bewerkt u het .ResX-bestand en voert u
    // ResGen met de optie /str opnieuw uit om het .Designer.cs-bestand opnieuw te genereren.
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
        ///   Retourneert de in de cache opgeslagen ResourceManager die wordt gebruikt door deze klasse.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZALNERO.REM.REMTestUIPrint.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overschrijft de CurrentUICulture-eigenschap van de huidige thread voor alle
        ///   resourceopzoekingen die deze sterk getypte resourceklasse gebruiken.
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
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die ONLY FOR FINAL TESTS lijkt op.
        /// </summary>
        internal static string AllTests {
            get {
                return ResourceManager.GetString("AllTests", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die Border lijkt op.
        /// </summary>
        internal static string Border {
            get {
                return ResourceManager.GetString("Border", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die Combined View lijkt op.
        /// </summary>
        internal static string CombinedView {
            get {
                return ResourceManager.GetString("CombinedView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die Format Text lijkt op.
        /// </summary>
        internal static string FormatText {
            get {
                return ResourceManager.GetString("FormatText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die File IO Error lijkt op.
        /// </summary>
        internal static string IOError {
            get {
                return ResourceManager.GetString("IOError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die No Data lijkt op.
        /// </summary>
        internal static string NoData {
            get {
                return ResourceManager.GetString("NoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die Tests were not performed. lijkt op.
        /// </summary>
        internal static string NoDataText {
            get {
                return ResourceManager.GetString("NoDataText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die REM440 lijkt op.
        /// </summary>
        internal static string REM440 {
            get {
                return ResourceManager.GetString("REM440", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die TABLE VIEW lijkt op.
        /// </summary>
        internal static string REMDataTable {
            get {
                return ResourceManager.GetString("REMDataTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die Graph View lijkt op.
        /// </summary>
        internal static string REMGraph {
            get {
                return ResourceManager.GetString("REMGraph", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die REM REPORT lijkt op.
        /// </summary>
        internal static string REMReport {
            get {
                return ResourceManager.GetString("REMReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die SESSION INFORMATION lijkt op.
        /// </summary>
        internal static string REMSessionInformation {
            get {
                return ResourceManager.GetString("REMSessionInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die SPEECH lijkt op.
        /// </summary>
        internal static string REMSpeech {
            get {
                return ResourceManager.GetString("REMSpeech", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die AIDED SPEECH MAP lijkt op.
        /// </summary>
        internal static string REMSpeechMap {
            get {
                return ResourceManager.GetString("REMSpeechMap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die Individual Tests lijkt op.
        /// </summary>
        internal static string REMTable {
            get {
                return ResourceManager.GetString("REMTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die TARGET INFORMATION lijkt op.
        /// </summary>
        internal static string REMTargetInformation {
            get {
                return ResourceManager.GetString("REMTargetInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die RESPONSE GAIN lijkt op.
        /// </summary>
        internal static string ResponseGainIO {
            get {
                return ResourceManager.GetString("ResponseGainIO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die RESPONSE GAIN I/O GRAPH lijkt op.
        /// </summary>
        internal static string ResponseGainIOGraph {
            get {
                return ResourceManager.GetString("ResponseGainIOGraph", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die RESPONSE GAIN I/O TABLE lijkt op.
        /// </summary>
        internal static string ResponseGainIOTable {
            get {
                return ResourceManager.GetString("ResponseGainIOTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die Rotate lijkt op.
        /// </summary>
        internal static string Rotate {
            get {
                return ResourceManager.GetString("Rotate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die SELECT ONE OR MORE COLUMNS lijkt op.
        /// </summary>
        internal static string SelectColumns {
            get {
                return ResourceManager.GetString("SelectColumns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die SELECT EAR lijkt op.
        /// </summary>
        internal static string SelectEar {
            get {
                return ResourceManager.GetString("SelectEar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die SELECT SEQUENCE lijkt op.
        /// </summary>
        internal static string SelectSequence {
            get {
                return ResourceManager.GetString("SelectSequence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die SELECT ONE OR MORE TEST TYPES lijkt op.
        /// </summary>
        internal static string SelectTypes {
            get {
                return ResourceManager.GetString("SelectTypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die Toggle Gridlines lijkt op.
        /// </summary>
        internal static string ToggleGridlines {
            get {
                return ResourceManager.GetString("ToggleGridlines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die UnlockFailed lijkt op.
        /// </summary>
        internal static string UnlockFailed {
            get {
                return ResourceManager.GetString("UnlockFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Zoekt een gelokaliseerde tekenreeks die VISIBLE SPEECH lijkt op.
        /// </summary>
        internal static string VisibleSpeech {
            get {
                return ResourceManager.GetString("VisibleSpeech", resourceCulture);
            }
        }
    }
}
