namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// Passed as sub index with TestObserver.SettingsChanged by the manual settings panels; the
    /// tympanogram display reads 1 as recording started and 2 as stopped (0 reloads settings).
    /// </summary>
    public enum SettingsChangedReason
    {
        Start = 1,
        Stop = 2
    }
}
