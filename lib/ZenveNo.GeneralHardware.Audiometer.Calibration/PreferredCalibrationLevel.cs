namespace ZenveNo.GeneralHardware.Audiometer.Calibration
{
    /// <summary>
    /// The level the outputs are calibrated at.
    /// </summary>
    public enum PreferredCalibrationLevel
    {
        Maximum,
        Zero,
    }
}
