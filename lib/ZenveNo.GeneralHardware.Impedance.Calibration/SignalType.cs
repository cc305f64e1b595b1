namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The signals of the impedance calibration.
    /// </summary>
    public enum SignalType
    {
        Tone,
        NarrowBandNoise,
        LowPass,
        HighPass,
        Wideband,
    }
}
