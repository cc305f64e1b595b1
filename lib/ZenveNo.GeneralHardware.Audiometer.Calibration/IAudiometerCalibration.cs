namespace ZenveNo.GeneralHardware.Audiometer.Calibration
{
    /// <summary>
    /// Calibration of the audiometer outputs.
    /// </summary>
    public interface IAudiometerCalibration : IMeasurement
    {
        IAudiometerStandard Standard { get; }

        OutputTransducer Output { get; set; }

        SignalType Signal { get; set; }

        int Frequency { get; set; }

        FilterType Filter { get; set; }

        double CalibrationLevel { get; set; }

        double CalibrationValue { get; set; }

        double MinCalibrationValue { get; }

        double MaxCalibrationValue { get; }

        /// <summary>
        /// Sends output, signal and frequency to the device; throws NotCalibratedException when the output has no maximum.
        /// </summary>
        void UpdateConfiguration();
    }
}
