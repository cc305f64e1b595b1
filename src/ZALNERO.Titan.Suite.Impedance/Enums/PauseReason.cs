namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// Why a reflex test paused and waits for the user.
    /// </summary>
    public enum PauseReason
    {
        ReflexLevelNotFound,
        TooHighStimulation,
        ManualLevelSelection
    }
}
