namespace ZenveNo.GeneralHardware.ABRIS.Calibration
{
    /// <summary>
    /// Calibration of an ABRIS output.
    /// </summary>
    public interface ITransducerCalibration : IMeasurement
    {
        OutputTransducer Output { get; set; }

        SignalType Signal { get; set; }

        int Frequency { get; set; }

        double CalibrationLevel { get; set; }

        /// <summary>
        /// Sends the output, signal, frequency and level to the device.
        /// </summary>
        void UpdateConfiguration();

        double CalibrationValue { get; set; }

        double MinCalibrationValue { get; }

        double MaxCalibrationValue { get; }
    }
}
