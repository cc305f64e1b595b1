namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The outcome of a volume calibration.
    /// </summary>
    public enum CalibrationResult
    {
    }
}
