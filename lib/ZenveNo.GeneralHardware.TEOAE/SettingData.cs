/*
 * Plain holder of the settings that the device reports for a TEOAE test, passed with
 * OnTEOAESyncDelegate. Values such as stimuliType and maskingSignal are raw ints, not the
 * StimulusType or MaskingSignal enums.
 */
namespace ZenveNo.GeneralHardware.TEOAE
{
    /// <summary>
    /// The settings a TEOAE test was run with, as the device reports them.
    /// </summary>
    public class SettingData
    {
        public int output;
        public int stimuliType;
        public int maxTestTime;
        /// <summary>
        /// There is one click level for each channel: CH1 here and CH2 on the next line.
        /// </summary>
        public int clickLevelCH1;
        public int clickLevelCH2;
        public double recWinStart;
        public double recWinEnd;
        public double reproWinStart;
        public double reproWinEnd;
        public int requiredPassBands;
        public int waveReproLimit;
        public int rMSNoiseLimit;
        public int stabilityPCT;
        public int fMP;
        public int maskingSignal;
        public int testPressure;
        public int pressureTargetTolerance;
        public int minimumTotalTEOAE;
        public int hPFCutOffFreq;
    }
}
