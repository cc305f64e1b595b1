namespace ZenveNo.FileLocation
{
    /// <summary>
    /// The sections of the program's configuration file that ConfigurationFileManager keeps.
    /// </summary>
    public enum ConfigurationSectionName
    {
        SIIISetup,
    }
}
