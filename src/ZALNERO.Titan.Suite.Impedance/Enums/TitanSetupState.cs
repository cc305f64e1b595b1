namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// How the settings dialog opens: from the menu on the current protocol, to resume the
    /// protocol's own setup, or read-only for a completed session.
    /// </summary>
    public enum TitanSetupState
    {
        MenuSetup,
        ResumtSetup,
        Completed
    }
}
