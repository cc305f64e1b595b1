namespace ZenveNo.GeneralHardware.Audiometer.Calibration
{
    /// <summary>
    /// The device's switches.
    /// </summary>
    public enum ArmstongSwitch
    {
        HF,
    }
}
