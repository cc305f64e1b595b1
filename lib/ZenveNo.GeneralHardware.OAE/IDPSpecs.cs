namespace ZenveNo.GeneralHardware.OAE
{
    /// <summary>
    /// The DPOAE specifications of the device.
    /// </summary>
    public interface IDPSpecs
    {
        int SamplingFrequency { get; }

        int FFTlength { get; }

        int FFTlengthProbeCheck { get; }

        int MinFrequency { get; }

        int MaxFrequency { get; }

        int MinLevel { get; }

        int MaxLevel { get; }

        double BinWidth { get; }

        int MaximumMeasurementPoints { get; }

        /// <summary>
        /// The highest stimulus level (dB SPL) of a channel at each of the device's limit frequencies.
        /// </summary>
        int[] GetMaximals(int channel);
    }
}
