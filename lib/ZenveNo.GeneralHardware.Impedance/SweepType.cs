namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// The frequency steps of a swept probe tone measurement.
    /// </summary>
    public enum SweepType
    {
        Linear,
        Logarithmic,
    }
}
