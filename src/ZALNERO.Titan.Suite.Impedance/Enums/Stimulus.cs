namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// Reflex stimulus: a pure tone or broad band noise.
    /// </summary>
    public enum Stimulus
    {
        Hz500,
        Hz1000,
        Hz2000,
        Hz4000,
        BroadBandNoise
    }
}
