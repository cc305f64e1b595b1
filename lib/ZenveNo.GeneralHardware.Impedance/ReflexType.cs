namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// How the device runs a reflex measurement.
    /// </summary>
    public enum ReflexType
    {
        Manual = 0,
        Automatic = 1,
        Decay = 2,
        ReflexAndDecayReflex = 3,
        AutomaticLatency = 4,
        AutomaticLatencyCommandLog = 5,
        refLevelGrowth = 6,
    }
}
