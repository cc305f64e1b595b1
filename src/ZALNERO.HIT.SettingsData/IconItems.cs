namespace ZALNERO.HIT.SettingsData
{
    /// <summary>
    /// The toolbar buttons shown, stored as their number in the user settings.
    /// </summary>
    public enum IconItems
    {
        unspecified = 0
    }
}
