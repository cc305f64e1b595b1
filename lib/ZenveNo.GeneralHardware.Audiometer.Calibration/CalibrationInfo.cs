namespace ZenveNo.GeneralHardware.Audiometer.Calibration
{
    /// <summary>
    /// The calibration values of one signal, frequency and filter of an audiometer transducer
    /// (levels in dB).
    /// </summary>
    public class CalibrationInfo
    {
        public CalibrationInfo(SignalType signal, int frequency, FilterType filter, double hlSplConversion, double maxLevelHl)
        {
            Signal = signal;
            Frequency = frequency;
            Filter = filter;
            HlSplConversion = hlSplConversion;
            MaxLevelHL = maxLevelHl;
        }

        public SignalType Signal { get; private set; }

        public int Frequency { get; private set; }

        public FilterType Filter { get; private set; }

        /// <summary>
        /// Added to a hearing level gives the sound pressure level.
        /// </summary>
        public double HlSplConversion { get; private set; }

        public double MaxLevelHL { get; private set; }

        public double MaxLevelSPL
        {
            get { return MaxLevelHL + HlSplConversion; }
        }
    }
}
