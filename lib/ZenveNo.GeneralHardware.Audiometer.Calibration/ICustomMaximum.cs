namespace ZenveNo.GeneralHardware.Audiometer.Calibration
{
    /// <summary>
    /// Custom maximum levels of the free-field outputs.
    /// </summary>
    public interface ICustomMaximum : IMeasurement
    {
        IAudiometerStandard Standard { get; }

        bool Active { get; set; }

        OutputTransducer Output { get; set; }

        SignalType Signal { get; set; }

        int Frequency { get; set; }

        double Level { get; set; }

        /// <summary>
        /// The maximum level of the signal (int.MinValue: not set).
        /// </summary>
        int Maximum { get; set; }

        void Apply();
    }
}
