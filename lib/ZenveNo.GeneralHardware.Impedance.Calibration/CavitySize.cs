namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The calibration cavities.
    /// </summary>
    public enum CavitySize
    {
    }
}
