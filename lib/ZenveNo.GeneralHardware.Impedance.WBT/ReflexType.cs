namespace ZenveNo.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The kind of wide band reflex measurement.
    /// </summary>
    public enum ReflexType
    {
        Ipsi,
        Growth,
        IpsilateralSweep,
    }
}
