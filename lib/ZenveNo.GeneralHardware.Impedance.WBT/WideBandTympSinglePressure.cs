namespace ZenveNo.GeneralHardware.Impedance.WBT
{
    /// <summary>
    /// The wide band data measured at one pressure of a wide band tympanogram: the admittance at
    /// the fixed probe tones and at the resonance frequency, and the absorbance over frequency.
    /// </summary>
    public class WideBandTympSinglePressure
    {
        /// <summary>
        /// Data for dataLength absorbance values.
        /// </summary>
        public WideBandTympSinglePressure(int dataLength)
        {
            Frequencies = new double[dataLength];
            Absorbances = new double[dataLength];
        }

        /// <summary>
        /// True for data read back from the device's memory, false while measured.
        /// </summary>
        public bool BulkData { get; set; }

        /// <summary>
        /// Pressure (daPa).
        /// </summary>
        public double Pressure { get; set; }

        public double Compliance226Hz { get; set; }

        public double Compliance678Hz { get; set; }

        public double Compliance800Hz { get; set; }

        public double Compliance1000Hz { get; set; }

        public double ComplianceResonanceFrequency { get; set; }

        public double Phase226Hz { get; set; }

        public double Phase678Hz { get; set; }

        public double Phase800Hz { get; set; }

        public double Phase1000Hz { get; set; }

        public double PhaseResonanceFrequency { get; set; }

        /// <summary>
        /// Mean absorbance from 226 Hz to 2 kHz.
        /// </summary>
        public double Absorbance226_2k { get; set; }

        /// <summary>
        /// Mean absorbance from 795 Hz to 2 kHz.
        /// </summary>
        public double Absorbance795_2k { get; set; }

        public double[] Frequencies { get; set; }

        public double[] Absorbances { get; set; }
    }
}
