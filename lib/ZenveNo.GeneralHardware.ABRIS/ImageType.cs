namespace ZenveNo.GeneralHardware.ABRIS
{
    /// <summary>
    /// The picture shown on the device while an ABRIS test runs.
    /// </summary>
    public enum ImageType
    {
        Unspecified,
        Inward,
        Outward,
        Curve,
        Bar,
        Alpha,
    }
}
