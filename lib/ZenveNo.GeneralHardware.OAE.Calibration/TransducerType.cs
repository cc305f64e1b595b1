namespace ZenveNo.GeneralHardware.OAE.Calibration
{
    /// <summary>
    /// The DPOAE probes.
    /// </summary>
    public enum TransducerType
    {
        Unknown,
        Undefined,
        Default,
        Eclipsa,
    }
}
