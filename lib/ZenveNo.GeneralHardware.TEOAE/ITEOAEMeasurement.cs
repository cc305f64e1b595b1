/*
 * TEOAE measurement: its test settings, its control commands and seven events. The settings cover
 * the stimulus, pass criteria, pressure, ear, view, masking, filtering and recording windows.
 * FFTSize and SamplingRate have only getters, so the implementation fixes them. Band pass criteria
 * are added one TEBandSettings at a time through AddbandCriteria. Progress arrives as RunningData,
 * the result as EndTestData and the raw buffers as BulkData. OnTEOAESync brings the ear,
 * SettingData, BulkData and EndTestData together in one event.
 */
using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.TEOAE
{
    /// <summary>
    /// The TEOAE measurement: transient evoked otoacoustic emissions.
    /// </summary>
    public interface ITEOAEMeasurement : IMeasurement
    {
        /// <summary>
        /// These event names start in lower case, unlike the events of the DP measurements.
        /// </summary>
        event OnTEDataReadyDelegate onTEDataReady;

        event OnEndTestDelegate onTEEndTest;

        event OnTEOAEProbeDelegate onTEProbeStatus;

        event OnTEOAEBulkDataDelegate onTEBulkData;

        event OnTEOAEMessageDelegate onTEOAEMessage;

        event OnTEOAESyncDelegate onTEOAESync;

        event OnStartTestDelegate onTEStartTest;

        int MeasurementID { get; set; }

        StimulusPolarity StimulusPolarity { get; set; }

        StimulusType StimulusType { get; set; }

        int StimulusTolerance { get; set; }

        int Fmp { get; set; }

        int WaveReproducability { get; set; }

        double WaveReproducabilityStart { get; set; }

        double WaveReproducabilityEnd { get; set; }

        bool AmbPressure { get; set; }

        int TestDuration { get; set; }

        bool DurationAsSeconds { get; set; }

        int StimulusLevel { get; set; }

        int NoOfBandsToPass { get; set; }

        int Pressure { get; set; }

        int PressureTolerance { get; set; }

        int MinSweepCount { get; set; }

        Ear EarSide { get; set; }

        ViewMode TEView { get; set; }

        bool PassReferEnabled { get; set; }

        bool StopCriteriaEnabled { get; set; }

        int MinTotalOAE { get; set; }

        int MinOAE { get; set; }

        MaskingSignal Masking { get; set; }

        int HiPassFilter { get; set; }

        int FFTSize { get; }

        int SamplingRate { get; }

        double RecordingWindowsStart { get; set; }

        double RecordingWindowsEnd { get; set; }

        int MaxNoiseLevel { get; set; }

        void Extend();

        void Pause();

        void Resume();

        void Activate();

        void DeActivate();

        void AddbandCriteria(TEBandSettings set);

        void AdjustPressure(int pressure);

        void StopStimulusStabilityCheck();

        bool ShallRunCavityCheck();
    }
}
