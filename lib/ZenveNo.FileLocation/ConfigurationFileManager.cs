using System.Configuration;

namespace ZenveNo.FileLocation
{
    /// <summary>
    /// Writes sections into the program's configuration file (the .exe.config).
    /// </summary>
    public static class ConfigurationFileManager
    {
        /// <summary>
        /// Adds the section to the configuration file when it is missing, and saves the file.
        /// </summary>
        public static void UpdateConfigurationSection(ConfigurationSectionName sectionName)
        {
            System.Configuration.Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            string name = sectionName.ToString();
            if (configuration.GetSection(name) == null)
            {
                configuration.Sections.Add(name, new DefaultSection());
                configuration.Save(ConfigurationSaveMode.Modified);
            }
        }
    }
}
