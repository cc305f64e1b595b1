namespace ZALNERO.VO.SettingsData
{
    /// <summary>
    /// The VO module's general settings.
    /// </summary>
    public class GeneralSettings
    {
        /// <summary>
        /// Loads the general settings kept under the install path. The code holds no general
        /// setting that it reads, so there is nothing to load.
        /// </summary>
        public void LoadSettings(string installPath)
        {
        }
    }
}
