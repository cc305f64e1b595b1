namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The calibration values of one signal and frequency of an impedance transducer (levels in dB).
    /// </summary>
    public class CalibrationInfo
    {
        public CalibrationInfo(SignalType signal, int frequency, double hlSplConversion, double maxLevelHl, double defaultCalibrationValue)
        {
            Signal = signal;
            Frequency = frequency;
            HlSplConversion = hlSplConversion;
            MaxLevelHL = maxLevelHl;
            DefaultCalibrationValue = defaultCalibrationValue;
        }

        public SignalType Signal { get; private set; }

        public int Frequency { get; private set; }

        /// <summary>
        /// Added to a hearing level gives the sound pressure level.
        /// </summary>
        public double HlSplConversion { get; private set; }

        public double MaxLevelHL { get; private set; }

        /// <summary>
        /// The calibration level used before the transducer is calibrated (dB SPL).
        /// </summary>
        public double DefaultCalibrationValue { get; private set; }
    }
}
