namespace ZenveNo.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The frequency resolution of the wide band data.
    /// </summary>
    public enum OctaveResolution
    {
        Full,
        OctaveFraction24,
    }
}
