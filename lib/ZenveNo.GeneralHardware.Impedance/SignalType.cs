namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// The stimuli of the impedance measurements.
    /// </summary>
    public enum SignalType
    {
        PureTone,
        NoiseBand,
        WBFmSweep,
        WBRediNoise,
        WBSpeech,
    }
}
