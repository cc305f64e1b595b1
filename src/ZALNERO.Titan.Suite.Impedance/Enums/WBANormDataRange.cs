namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// Which percentile band of the absorbance norm data is drawn.
    /// </summary>
    public enum WBANormDataRange
    {
        Narrow,
        Wide
    }
}
