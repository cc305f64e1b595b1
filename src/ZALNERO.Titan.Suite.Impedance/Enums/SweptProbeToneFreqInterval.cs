namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// Step of the swept probe tone: linear steps or octave fractions.
    /// </summary>
    public enum SweptProbeToneFreqInterval
    {
        LinearTones,
        OctaveTones
    }
}
