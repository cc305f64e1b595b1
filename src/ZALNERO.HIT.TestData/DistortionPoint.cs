namespace ZALNERO.HIT.TestData
{
    /// <summary>
    /// One distortion measurement: the stimulus frequency and the total, 2nd and 3rd order
    /// distortion in percent (or dB, for AddPointdB).
    /// </summary>
    public struct DistortionPoint
    {
        public double Frequency;
        public double DistortionTotal;
        public double Distortion2;
        public double Distortion3;
    }
}
