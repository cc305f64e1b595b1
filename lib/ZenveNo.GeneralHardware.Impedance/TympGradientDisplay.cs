namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// Which gradient the device shows on a tympanogram.
    /// </summary>
    public enum TympGradientDisplay
    {
        TPP,
    }
}
