namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The protocol's start as the protocol setup chooses it: Active (automatic start) or Non_Active
    /// (manual start). SystemCreator sets the first test's AutoRun for the Manual state.
    /// </summary>
    public enum TitanSettingState
    {
        Active,
        Non_Active,
        Manual
    }
}
