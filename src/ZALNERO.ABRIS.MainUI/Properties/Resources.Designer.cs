namespace ZALNERO.ABRIS.MainUI.Properties {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZALNERO.ABRIS.MainUI.Properties.Resources", typeof(Resources).Assembly);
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
        
        /// <summary>
        ///   Looks up a localized string similar to ABRIS.
        /// </summary>
        internal static string String_ABRIS {
            get {
                return ResourceManager.GetString("String_ABRIS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start.
        /// </summary>
        internal static string Str_Start {
            get {
                return ResourceManager.GetString("Str_Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop.
        /// </summary>
        internal static string Str_Stop {
            get {
                return ResourceManager.GetString("Str_Stop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pause.
        /// </summary>
        internal static string Str_Pause {
            get {
                return ResourceManager.GetString("Str_Pause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resume.
        /// </summary>
        internal static string Str_Resume {
            get {
                return ResourceManager.GetString("Str_Resume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current session.
        /// </summary>
        internal static string Str_CurrentSession {
            get {
                return ResourceManager.GetString("Str_CurrentSession", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right.
        /// </summary>
        internal static string Str_Right {
            get {
                return ResourceManager.GetString("Str_Right", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left.
        /// </summary>
        internal static string Str_Left {
            get {
                return ResourceManager.GetString("Str_Left", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PASS.
        /// </summary>
        internal static string Str_PASS {
            get {
                return ResourceManager.GetString("Str_PASS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REFER.
        /// </summary>
        internal static string Str_REFER {
            get {
                return ResourceManager.GetString("Str_REFER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to INCOMPLETE.
        /// </summary>
        internal static string Str_Incomplete {
            get {
                return ResourceManager.GetString("Str_Incomplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test complete.
        /// </summary>
        internal static string Str_TestDone {
            get {
                return ResourceManager.GetString("Str_TestDone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Testing....
        /// </summary>
        internal static string Str_Testing {
            get {
                return ResourceManager.GetString("Str_Testing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The test could not be started..
        /// </summary>
        internal static string Str_FailedToStart {
            get {
                return ResourceManager.GetString("Str_FailedToStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The ear already has data. Test it again and replace the data?.
        /// </summary>
        internal static string Str_OverwriteData {
            get {
                return ResourceManager.GetString("Str_OverwriteData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The session has not been saved. Save it?.
        /// </summary>
        internal static string Str_SaveData {
            get {
                return ResourceManager.GetString("Str_SaveData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The session could not be saved..
        /// </summary>
        internal static string Str_ErrorSavingSession {
            get {
                return ResourceManager.GetString("Str_ErrorSavingSession", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No instrument is connected..
        /// </summary>
        internal static string Str_NoHardware {
            get {
                return ResourceManager.GetString("Str_NoHardware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Probe OK.
        /// </summary>
        internal static string Str_ProbeOK {
            get {
                return ResourceManager.GetString("Str_ProbeOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check the left probe.
        /// </summary>
        internal static string Str_ProbeLeft {
            get {
                return ResourceManager.GetString("Str_ProbeLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check the right probe.
        /// </summary>
        internal static string Str_ProbeRight {
            get {
                return ResourceManager.GetString("Str_ProbeRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check the probe.
        /// </summary>
        internal static string Str_ProbeFail {
            get {
                return ResourceManager.GetString("Str_ProbeFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Probe not checked.
        /// </summary>
        internal static string Str_ProbeUnknown {
            get {
                return ResourceManager.GetString("Str_ProbeUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EEG.
        /// </summary>
        internal static string Str_EEG {
            get {
                return ResourceManager.GetString("Str_EEG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rejection.
        /// </summary>
        internal static string Str_Rejection {
            get {
                return ResourceManager.GetString("Str_Rejection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Intensity.
        /// </summary>
        internal static string Str_Intensity {
            get {
                return ResourceManager.GetString("Str_Intensity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time.
        /// </summary>
        internal static string Str_Time {
            get {
                return ResourceManager.GetString("Str_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to s.
        /// </summary>
        internal static string Str_Seconds {
            get {
                return ResourceManager.GetString("Str_Seconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vertex.
        /// </summary>
        internal static string Str_ElectrodeVertex {
            get {
                return ResourceManager.GetString("Str_ElectrodeVertex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ground.
        /// </summary>
        internal static string Str_ElectrodeGround {
            get {
                return ResourceManager.GetString("Str_ElectrodeGround", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mastoid/Nape.
        /// </summary>
        internal static string Str_ElectrodeMastoid {
            get {
                return ResourceManager.GetString("Str_ElectrodeMastoid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right.
        /// </summary>
        internal static string Str_ElectrodeRight {
            get {
                return ResourceManager.GetString("Str_ElectrodeRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The PDF file could not be opened..
        /// </summary>
        internal static string Str_UnableToReadPDF {
            get {
                return ResourceManager.GetString("Str_UnableToReadPDF", resourceCulture);
            }
        }
    }
}
