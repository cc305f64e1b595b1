namespace ZenveNo.GeneralHardware.TEOAE
{
    /// <summary>
    /// The recorded data of a TEOAE test: the A and B buffers, the spectra and the stimulus.
    /// </summary>
    public class BulkData
    {
        public int version;
        public int iD;
        public int lsbLength;
        public int msbLength;
        public int samplingRate;
        public int abBufSampCount;
        public int abBufSampRate;
        public int T0ABbufStart;
        public int spikeSampCount;
        public int fFTsizeSpike;
        public int fFTsizeSignalNoise;
        public double[] aBuffer;
        public double[] bBuffer;
        public double[] oaeList;
        public double[] noiseList;
        public double[] spikeTime;
        public double[] movingSpike;
    }
}
