namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// Passed as sub index with TestObserver.SettingsChanged by the manual settings panels.
    /// </summary>
    public enum SettingsChangedReason
    {
        Start,
        Stop
    }
}
