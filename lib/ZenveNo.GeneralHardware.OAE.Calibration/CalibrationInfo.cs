namespace ZenveNo.GeneralHardware.OAE.Calibration
{
    /// <summary>
    /// The calibration values of one signal and frequency of a DPOAE transducer (levels in dB SPL).
    /// </summary>
    public class CalibrationInfo
    {
        public CalibrationInfo(SignalType signal, int frequency, double maxLevelSpl, double calibrationMax, double defaultCalibrationValue)
        {
            Signal = signal;
            Frequency = frequency;
            MaxLevelSPL = maxLevelSpl;
            CalibrationMax = calibrationMax;
            DefaultCalibrationValue = defaultCalibrationValue;
        }

        public SignalType Signal { get; private set; }

        public int Frequency { get; private set; }

        public double MaxLevelSPL { get; private set; }

        /// <summary>
        /// The highest level at which the transducer is calibrated.
        /// </summary>
        public double CalibrationMax { get; private set; }

        /// <summary>
        /// The calibration level used before the transducer is calibrated.
        /// </summary>
        public double DefaultCalibrationValue { get; private set; }
    }
}
