/*
 * Settings, commands and events shared by IDpGramMeasurement and IDpIoMeasurement, which add only
 * AddMeasurePoint for their own point type and SimulationPass. Progress comes through the events
 * typed by the OAE delegates, and the end of a run through IMeasurement.EndMeasurement.
 */
namespace ZenveNo.GeneralHardware.OAE
{
    /// <summary>
    /// What the DP-gram and DP-IO measurements have in common.
    /// </summary>
    public interface IDpGeneralMeasurement : IMeasurement
    {
        bool AutoStart { get; set; }

        bool EnablePassRefer { get; set; }

        /// <summary>
        /// Frequency of the second primary (Hz).
        /// </summary>
        int F2 { get; set; }

        double F2F1Ratio { get; set; }

        /// <summary>
        /// Level of the first primary (dB SPL).
        /// </summary>
        int L1 { get; set; }

        int L1L2Relation { get; set; }

        /// <summary>
        /// RejectionLevel can be read and set, but RejectionLevelOff has only a setter.
        /// </summary>
        int RejectionLevel { get; set; }

        /// <summary>
        /// This member and the ones below it, through Tolerance, have only setters, so a caller
        /// cannot read these values back through this interface.
        /// </summary>
        bool RejectionLevelOff { set; }

        int MinimumLevel { set; }

        int MaxTestPointTime { set; }

        int MaxTestTime { set; }

        int MinNumberOfPassedTestPoints { set; }

        float Reliability { set; }

        bool RunDescending { set; }

        bool RunInLoops { set; }

        ZALNERO.DPOAE.DPCommon.StabilityStopCriteria StabilityStopCriteria { set; }

        ZALNERO.DPOAE.DPCommon.StopCondition StopCondition { set; }

        int Tolerance { set; }

        double PeakPressure { get; set; }

        bool UsePeakPressure { get; set; }

        bool UseSimpleView { get; set; }

        bool UseDualView { get; set; }

        bool SaveRawDataToFile { get; set; }

        /// <summary>
        /// HasRun has only a getter, so only the implementation can change it.
        /// </summary>
        bool HasRun { get; }

        event BeginLevelAdjustmentDelegate BeginLevelAdjustment;

        event BeginMeasurementDelegate BeginMeasurement;

        event DataReadyDelegate DataReady;

        event EndLevelAdjustmentDelegate EndLevelAdjustment;

        event LevelExceededDelegate LevelExceeded;

        event UpdateTimeDelegate UpdateTime;

        event NoiseLevelDelegate NoiseLevelChanged;

        void ClearMeasurement();

        void GotoNextMeasurepoint();

        void ResetLevelExceeded();

        void DisengageTimer();

        void ContinueMeasurement();

        void PauseMeasurement();

        void DeleteMeasurePoints();

        void ShutDownMeasurement();
    }
}
