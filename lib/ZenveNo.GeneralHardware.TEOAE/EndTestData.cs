/*
 * Plain holder of the values that a finished TEOAE test reports, passed by OnEndTestDelegate and
 * OnTEOAESyncDelegate. Counts and levels are ints, and the total response and the A/B figures are
 * doubles.
 */
namespace ZenveNo.GeneralHardware.TEOAE
{
    /// <summary>
    /// The result of a finished TEOAE test.
    /// </summary>
    public class EndTestData
    {
        public int passresult;
        public int time;
        public int pressure;
        public int acceptedSweeps;
        public int rejectedSweeps;
        public int fmp;
        public int stimType;
        public int stimAvgLevel;
        public int stimStability;
        public int stimFFTCorr;
        public int reproducability;
        public double totalOAEResponse;
        public double ABMean;
        public double ABDiff;
        public double dbScaleValue;
    }
}
