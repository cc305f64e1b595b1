namespace ZenveNo.GeneralHardware.OAE
{
    /// <summary>
    /// One stimulus level of a DP input/output function to measure, with its pass criteria.
    /// </summary>
    public class DPIoPoint
    {
        /// <summary>
        /// Level of the first primary (dB SPL).
        /// </summary>
        public int L1 { get; set; }

        /// <summary>
        /// Identifies the level in the protocol.
        /// </summary>
        public string LevelGuid { get; set; }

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

        public int Stability { get; set; }

        /// <summary>
        /// Added for one run only.
        /// </summary>
        public bool Temporary { get; set; }
    }
}
