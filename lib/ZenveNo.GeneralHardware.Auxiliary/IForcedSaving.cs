namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// Whether the device makes the user save each test.
    /// </summary>
    public interface IForcedSaving
    {
        bool ForceSavings { get; set; }
    }
}
