using System;

namespace ZALNERO.DPOAE.Data.DPSettings
{
    /// <summary>
    /// Static values outlive any settings file load, because the XmlSerializer only fills instance
    /// members.
    /// </summary>
    public class DpSettingsDefaultValues
    {
        // all values which are not an option must be declared as static
        // so that they keep there values after a file io operation
        
        // listenings
        public static event EventHandler SettingChanged;

        // global flags
        public static bool SaveProbeCheck { get; set; }

        // path settings
        public const string XmlTestSchema = "Data.xsd";                     //only this declaration holds the extension of the SchemaFile!!
        public const string XmlDataSchema = "DPOAEData.xsd";                //only this declaration holds the extension of the SchemaFile!!
        public const string XmlSettingsSchema = "DPOAESettings.xsd";        //only this declaration holds the extension of the SchemaFile!!
        public const string XmlUserFile = "UserSettings.xml";               //only this declaration holds the extension of the UserFile!!
        public const string XmlFactoryFile = "FactorySettings.xml";         //only this declaration holds the extension of the FactoryFile!!
        public const string XmlTemplateFile = "Templates.xml";             //only this declaration holds the extension of the TemplatesFile!!
        public static string SuiteDataPath { get; set; }
        public static string ModuleDataPath
        {
            // Simple concatenation: SuiteDataPath has to end with a backslash, otherwise the
            // folder name is glued onto the last segment.
            get { return SuiteDataPath + "DPOAE\\"; }
        }
        public static string InstallPath { get; set; }

        public static string SuiteName { get; set; }


        // chirp settings
        public static Int32 SamplingFrequency = 22050;
        public static Int32 FftLength = 4096;                 
        public static Int32 FftLengthProbeCheck = 1024;
        public static Int32 MinFrequency = 500;
        public static Int32 MaxFrequency = 10000;
        public static Int32 MinLevel = 30;
        public static Int32 MaxLevel = 80;
        public static Int32 MaximumMeasurementPoints = 32;
        public static double BinWidth { get; set; }
        /// <summary>
        /// Twelve fixed frequencies in ascending Hz, from 125 up to MaxFrequency.
        /// </summary>
        public static Int32[] MaximalFrequencies = new Int32[12]{ 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000, 10000 }; 


        // other settings
        public static int[] Maximals { get; set; }
        public static bool ShowTimeoutIcons { get; set; }
        public static bool ShowDPCheckmarks { get; set; }
        public static bool ShowAllSessions { get; set; }
        public static bool ShowNoiseStabilityIcons { get; set; }
        public static bool ShowResidualNoiseReachedIcons { get; set; }

        // default for generation
        public static bool IsSimulated { get; set; }

        //default for disclaimer
        public static bool ShowDisclaimer { get; set; }

        /// <summary>
        /// Copy the delegate to a local before the check if handlers can be removed from another
        /// thread.
        /// </summary>
        public static void InvokeSettingChanged(object sender)
        {
            if (SettingChanged != null)
                SettingChanged.Invoke(sender, new EventArgs());
        }
    }
}
