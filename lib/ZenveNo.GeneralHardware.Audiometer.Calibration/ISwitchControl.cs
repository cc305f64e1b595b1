namespace ZenveNo.GeneralHardware.Audiometer.Calibration
{
    /// <summary>
    /// Sets the device's switches.
    /// </summary>
    public interface ISwitchControl
    {
        void SetSwitch(ArmstongSwitch sw, bool on);
    }
}
