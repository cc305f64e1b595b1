namespace ZenveNo.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The tympanogram values of one probe frequency of a wide band tympanogram.
    /// </summary>
    public class WideBandTymp3DtValues
    {
        /// <summary>
        /// Probe frequency (Hz).
        /// </summary>
        public int TympFrequency { get; set; }

        /// <summary>
        /// Pressure at the peak (daPa); NaN when there is no peak.
        /// </summary>
        public double PeakPressure { get; set; }

        public double Compliance { get; set; }

        public double GradientVolume { get; set; }

        public double GradientPressure { get; set; }
    }
}
