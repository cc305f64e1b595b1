namespace ZenveNo.GeneralHardware.TEOAE
{
    /// <summary>
    /// What the device shows during a TEOAE test.
    /// </summary>
    public enum ViewMode
    {
        TimeDomain,
        Reflectance,
        CAD,
        CAEBurst,
    }
}
