namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// The kind of reflex stimulus.
    /// </summary>
    public enum ReflexStimulusType
    {
        PureTone = 0,
        BroadBandNoise = 1,
    }
}
