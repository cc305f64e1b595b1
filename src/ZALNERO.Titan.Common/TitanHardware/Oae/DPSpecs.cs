using ZenveNo.GeneralHardware.OAE;
using ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Oae
{
    /// <summary>
    /// Fixed device limits. The three arrays are parallel, so index i of each maximal array belongs
    /// to maximalFrequencies[i].
    /// </summary>
    internal class DPSpecs : IDPSpecs
    {
        private readonly int[] maximalFrequencies = { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000, 10000 };
        private readonly int[] channel1Maximals = { 65, 75, 80, 80, 80, 80, 80, 80, 80, 75, 65, 65 };
        private readonly int[] channel2Maximals = { 65, 75, 80, 80, 80, 80, 80, 80, 80, 75, 65, 65 };


        public DPSpecs(IHardware hardware)
        {
            // The bin width equals sampling rate divided by FFT length: 22050 / 4096 ≈ 5.3833 Hz.
            SamplingFrequency = 22050;
            FFTlength = 4096;
            FFTlengthProbeCheck = 1024;
            MinFrequency = 500;
            MaxFrequency = 10000;
            MinLevel = 30;
            MaxLevel = 80;
            BinWidth = 5.383299827575684;
            MaximumMeasurementPoints = 31;
        }

        /// <summary>
        /// Returns 0 outside 125 to 10000 Hz. Otherwise it returns the entry of the last table
        /// frequency at or below the given one. For example 1000 gives the 1000 entry (80), 125
        /// gives 65 and 8000 gives 65. Any channel other than 1 uses the channel 2 table.
        /// </summary>
        public int GetMaximal(int frequency, int channel)
        {
            var maximal = 0;
            if (frequency < 125 || frequency > 10000)
                return maximal;

            for (var i = 0; i < maximalFrequencies.Length; i++)
            {
                if (frequency >= maximalFrequencies[i])
                    maximal = (channel == 1) ? channel1Maximals[i] : channel2Maximals[i];
            }
            return maximal;
        }

        /// <summary>
        /// This returns the array itself, so a caller that writes into it changes the limits.
        /// </summary>
        public int[] GetMaximals(int channel)
        {
            return channel == 1 ? channel1Maximals : channel2Maximals;
        }

        #region IDPSpecs Members

        /// <summary>
        /// Sampling frequency
        /// </summary>
        public int SamplingFrequency { get; private set; }

        /// <summary>
        /// the length of the FFT
        /// </summary>
        public int FFTlength { get; private set; }

        /// <summary>
        /// the length of the FFT Probe check
        /// </summary>
        public int FFTlengthProbeCheck { get; private set; }

        /// <summary>
        /// Minimum frequency
        /// </summary>
        public int MinFrequency { get; private set; }

        /// <summary>
        /// Maximum frequency
        /// </summary>
        public int MaxFrequency { get; private set; }

        /// <summary>
        /// Minimum level
        /// </summary>
        public int MinLevel { get; private set; }

        /// <summary>
        /// Maximum level
        /// </summary>
        public int MaxLevel { get; private set; }

        /// <summary>
        /// Delta F
        /// </summary>
        public double BinWidth { get; private set; }

        /// <summary>
        /// Maximum number of measurement points
        /// </summary>
        public int MaximumMeasurementPoints { get; private set; }

        #endregion
    }
}
