using System.Configuration;

namespace ZenveNo.FileLocation
{
    /// <summary>
    /// Reads the program's configuration file (the .exe.config).
    /// </summary>
    public static class ConfigurationFileReader
    {
        /// <summary>
        /// True when the configuration file holds the SIIISetup section.
        /// </summary>
        public static bool DoesConfigFileContainValidSIIISection()
        {
            System.Configuration.Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            return configuration.GetSection(ConfigurationSectionName.SIIISetup.ToString()) != null;
        }
    }
}
