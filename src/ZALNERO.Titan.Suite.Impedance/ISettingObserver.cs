namespace ZALNERO.Titan.Suite.Impedance
{
    /// <summary>
    /// Notices of the protocol settings that SettingObserver passes to every subscriber.
    /// </summary>
    public interface ISettingObserver
    {
        void SettingsChanged();
        void LoadProtocol(string selectedTestName);
    }
}
