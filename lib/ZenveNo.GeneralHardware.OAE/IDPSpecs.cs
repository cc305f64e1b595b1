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
    }
}
