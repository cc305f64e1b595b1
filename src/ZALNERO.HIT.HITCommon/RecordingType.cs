namespace ZALNERO.HIT.HITCommon
{
    /// <summary>
    /// Frequency: recorded frequency by frequency or as a spectrum. Sweep: one swept stimulus
    /// (chirp) through the band.
    /// </summary>
    public enum RecordingType
    {
        Frequency = 0,
        Sweep = 1
    }
}
