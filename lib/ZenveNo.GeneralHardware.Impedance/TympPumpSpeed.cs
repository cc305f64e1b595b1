namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// The speed of the pump, as the device takes it.
    /// </summary>
    public enum TympPumpSpeed
    {
        Automatic = 0,
        Slow = 1,
        Medium = 2,
        Fast = 3,
        Maximum = 4,
        MaximumUnderpressure = 5,
    }
}
