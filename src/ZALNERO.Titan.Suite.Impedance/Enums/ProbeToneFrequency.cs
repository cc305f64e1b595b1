namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// Probe tone of a reflex test.
    /// </summary>
    public enum ProbeToneFrequency
    {
        F226,
        F678,
        F800,
        F1000
    }
}
