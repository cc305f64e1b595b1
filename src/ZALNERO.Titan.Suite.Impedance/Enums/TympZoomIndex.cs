namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// Zoom steps of the tympanogram graphs, smallest first (the controls step through the values
    /// and compare them with &lt; and &gt;).
    /// </summary>
    public enum TympZoomIndex
    {
        small,
        medium,
        large,
        xlarge,
        xxlarge,
        xxxlarge
    }
}
