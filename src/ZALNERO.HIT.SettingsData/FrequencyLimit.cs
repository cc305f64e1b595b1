namespace ZALNERO.HIT.SettingsData
{
    /// <summary>
    /// One test frequency of the distortion tests with its input level, allowed distortion and
    /// tolerance limits. A value type, so copied lists hold their own entries.
    /// </summary>
    public struct FrequencyLimit
    {
        public int Frequency;
        public double Level;
        public double PercentTHD;
        public double LowerLimit;
        public double UpperLimit;
    }
}
