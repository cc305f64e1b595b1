namespace ZALNERO.Titan.Suite.Impedance.ImpCommon
{
    /// <summary>
    /// Paths and file names of the impedance module's data. The main control sets SuiteDataPath and
    /// InstallPath from the configuration before anything is loaded.
    /// </summary>
    public static class ImpDefaultValues
    {
        public const string XmlFactoryFile = "ImpFactorySettings.xml";
        public const string XmlUserFile = "ImpUserSettings.xml";

        /// <summary>
        /// The suite's data folder; it ends with a backslash.
        /// </summary>
        public static string SuiteDataPath { get; set; }

        public static string InstallPath { get; set; }

        /// <summary>
        /// The impedance module's folder inside SuiteDataPath.
        /// </summary>
        public static string ModuleDataPath
        {
            get { return SuiteDataPath + "Impedance\\"; }
        }
    }
}
