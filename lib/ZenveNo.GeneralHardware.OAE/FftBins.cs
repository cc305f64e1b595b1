namespace ZenveNo.GeneralHardware.OAE
{
    /// <summary>
    /// The frequency bins of the DPOAE spectrum.
    /// </summary>
    public static class FftBins
    {
        /// <summary>
        /// Width of one bin (Hz): the sampling frequency of 22050 Hz over the FFT length of 4096.
        /// </summary>
        public const double BIN_RESOLUTION = 22050.0 / 4096;
    }
}
