namespace ZALNERO.VO.Common {
    
    
    // This class was auto-generated using the Visual Studio project system and the SettingsSingleFileGenerator.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    public sealed class VOSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static VOSettings defaultInstance = ((VOSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new VOSettings())));
        
        public static VOSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        ///   Time to wait before cancel DirectShow Capture.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public int VideoCaptureTimeout {
            get {
                return ((int)(this["VideoCaptureTimeout"]));
            }
        }
        
        /// <summary>
        ///   Jpeg compression level.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("90")]
        public int JpegCompressionLevel {
            get {
                return ((int)(this["JpegCompressionLevel"]));
            }
        }
    }
}
