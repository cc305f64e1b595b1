namespace ZenveNo.GeneralHardware.TEOAE
{
    /// <summary>
    /// The progress of a TEOAE test, sent while it runs.
    /// </summary>
    public class RunningData
    {
        /// <summary>
        /// Test time (s).
        /// </summary>
        public double time;
        public int accepted;
        public int rejected;
        public int fmp;
        public int noiselevel;
        public int okSweepPCT;
        public bool overload;
        public int pressure;
        public int stimLevel;
        public int stabilityPCT;
        public double stabilityStart;
        public double totalOAEResponse;
        public double ABMean;
        public double ABDiff;
        /// <summary>
        /// Wave reproducibility (%).
        /// </summary>
        public int waverepro;

        /// <summary>
        /// A copy of these values.
        /// </summary>
        public RunningData Copy
        {
            get { return (RunningData)MemberwiseClone(); }
        }
    }
}
