namespace ZenveNo.GeneralHardware.ABRIS
{
    /// <summary>
    /// The progress of an ABRIS test, sent while it runs.
    /// </summary>
    public struct ReadyData
    {
        public bool isLow;
        public double time;
        public double value;
        public int residual;
        public int globalTestTime;
        public ABRISTestResult results;
        public int side;
    }
}
