/*
 * Parameterless callback signature that returns nothing, named for percentile analysis changes.
 */
namespace ZenveNo.HitRemCommon.PercentileAnalysis
{
    public delegate void PercentileAnalysisDataChangedDelegate();
}
