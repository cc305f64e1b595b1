namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// Run state of the impedance module. Stoped is 0, so a new test starts stopped.
    /// </summary>
    public enum TitanTestState
    {
        Stoped,
        Playing,
        SyncPlaying,
        SyncListening
    }
}
