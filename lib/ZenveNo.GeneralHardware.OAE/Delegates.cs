/*
 * Delegate types for the events of IDpGeneralMeasurement, which uses all of them except
 * ProbeStatusChangedDelegate. They cover the start and end of level adjustment, the start of a
 * measurement with an error code, an exceeded level, the time left, and the noise level with the
 * current L1 and L2. Each spectrum and its measured values come through DataReadyDelegate.
 */
namespace ZenveNo.GeneralHardware.OAE
{
    public delegate void BeginLevelAdjustmentDelegate();

    /// <summary>
    /// The argument is an error code, as in EndMeasurementDelegate.
    /// </summary>
    public delegate void BeginMeasurementDelegate(int errorCode);

    public delegate void EndLevelAdjustmentDelegate(bool succeeded);

    public delegate void LevelExceededDelegate();

    public delegate void UpdateTimeDelegate(int timeLeft);

    public delegate void NoiseLevelDelegate(int level, int currentL1, int currentL2);

    public delegate void ProbeStatusChangedDelegate();

    /// <summary>
    /// A DPOAE spectrum with its measured values.
    /// </summary>
    public delegate void DataReadyDelegate(double[] x, double[] y, double noiseLevel, double dpFrequency,
        double dpLevel, double level1, double level2, double f1, double f2, bool dpFound,
        bool resNoise, bool stableSignal, bool timeElapsed, int snRelation, string frequencyGuid,
        int rejectCount, int acceptCount, bool calibrating, double presentNoise, bool rejected,
        double simpleViewProgressIndicator, ZALNERO.DPOAE.DPCommon.DPCriteria failedCriteria, int pressure, double reliability);
}
