/*
 * Lists the percentile choices for norm data, each value equal to its percentile, plus a change
 * handler.
 */
namespace ZALNERO.DPOAE.DPCommon
{
    public enum NormDataPercentile
    {
        Off = 0,
        Percentile1 = 1,
        Percentile5 = 5,
        Percentile10 = 10,
        Percentile90 = 90,
        Percentile95 = 95,
        Percentile99 = 99
    }

    public delegate void PercentileHandler(object sender, NormDataPercentile percentile);
}
