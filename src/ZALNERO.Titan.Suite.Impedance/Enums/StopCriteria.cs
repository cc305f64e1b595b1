namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// Whether a reflex run stops at the first detected reflex (Ipsi) or plays every level.
    /// </summary>
    public enum StopCriteria
    {
        Ipsi,
        MANUAL
    }
}
