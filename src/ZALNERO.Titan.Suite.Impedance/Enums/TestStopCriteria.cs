namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// How sure the automatic reflex detection must be before it reports a reflex; each value maps
    /// to one detection sensitivity of the device.
    /// </summary>
    public enum TestStopCriteria
    {
        Repeatability,
        _90_PercentConfidenceLimit,
        Noise
    }
}
