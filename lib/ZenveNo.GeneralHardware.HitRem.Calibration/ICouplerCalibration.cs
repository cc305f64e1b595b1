namespace ZenveNo.GeneralHardware.HitRem.Calibration
{
    /// <summary>
    /// Frequency-dependent calibration of a coupler.
    /// </summary>
    public interface ICouplerCalibration : IMeasurement
    {
        OutputTransducer OutputTransducer { get; set; }

        InputTransducer RefenceTransducer { get; set; }

        InputTransducer MeasuringTransducer { get; set; }

        event FrequencyMeasurementDelegate NewMeasurement;

        int[] Frequencies { get; }

        /// <summary>
        /// The level measured at each of Frequencies (one value: the same at all); null when not calibrated.
        /// </summary>
        double[] CalibrationCurve { get; set; }
    }
}
