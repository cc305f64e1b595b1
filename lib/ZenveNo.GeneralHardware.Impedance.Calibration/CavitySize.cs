namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The calibration cavities; the number goes to the device.
    /// </summary>
    public enum CavitySize
    {
        Cavity0_5ml,
        Cavity2ml,
        Cavity5ml,
    }
}
