namespace ZenveNo.GeneralHardware.Audiometer.Calibration
{
    /// <summary>
    /// The transducer set up at one output.
    /// </summary>
    public interface ITransducerSetup
    {
        TransducerType TransducerType { get; set; }

        string Serial { get; set; }

        /// <summary>
        /// Whether the transducer is linearized.
        /// </summary>
        bool Linearized { get; }
    }
}
