namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// Reflex stimulus: a pure tone or one of the noise bands.
    /// </summary>
    public enum Stimulus
    {
        Hz500,
        Hz1000,
        Hz2000,
        Hz4000,
        BroadBandNoise,
        LowPassNoise,
        HighPassNoise
    }
}
