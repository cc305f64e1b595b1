namespace ZenveNo.GeneralHardware.HitRem.Calibration
{
    /// <summary>
    /// Calibration of a microphone.
    /// </summary>
    public interface IMicrophoneCalibration : IMeasurement
    {
        InputTransducer InputTransducer { get; set; }

        int Frequency { get; set; }

        /// <summary>
        /// NaN: not calibrated.
        /// </summary>
        double CalibrationLevel { get; set; }

        event MichrophoneResultDelegate MeasuredReferenceLevel;
    }
}
