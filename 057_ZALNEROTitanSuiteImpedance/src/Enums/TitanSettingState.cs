namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// Active starts the protocol's first test automatically, Non_Active waits for the user.
    /// </summary>
    public enum TitanSettingState
    {
        Active,
        Non_Active
    }
}
