namespace ZenveNo.GeneralHardware.OAE
{
    /// <summary>
    /// One frequency of a DP-gram to measure, with its pass criteria.
    /// </summary>
    public class DPGramPoint
    {
        /// <summary>
        /// Frequency of the second primary (Hz).
        /// </summary>
        public int F2 { get; set; }

        /// <summary>
        /// Identifies the frequency in the protocol.
        /// </summary>
        public string FrequencyGuid { get; set; }

        /// <summary>
        /// The point must pass for the test to pass.
        /// </summary>
        public bool Mandatory { get; set; }

        /// <summary>
        /// Signal to noise ratio needed (dB).
        /// </summary>
        public int SignalNoiseRelation { get; set; }

        /// <summary>
        /// Residual noise limit (dB SPL).
        /// </summary>
        public int ResidualNoise { get; set; }

        public int MinimumLevel { get; set; }

        public int Stability { get; set; }

        /// <summary>
        /// Added for one run only.
        /// </summary>
        public bool Temporary { get; set; }
    }
}
