namespace ZenveNo.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// How a wide band reflex measurement starts and stops.
    /// </summary>
    public enum StartStopMode
    {
        Automatic,
        Manual,
    }
}
