namespace ZenveNo.GeneralHardware.TEOAE
{
    /// <summary>
    /// The pass criteria of one TEOAE frequency band.
    /// </summary>
    public class TEBandSettings
    {
        public int bandNumber;
        public int startFreq;
        public int stopFreq;
        public int exactStartFreq;
        public int exactStopFreq;
        /// <summary>
        /// 1 when the band must pass.
        /// </summary>
        public int mandatory;
        /// <summary>
        /// Signal to noise ratio the band needs (0.1 dB).
        /// </summary>
        public int SNR;
    }
}
