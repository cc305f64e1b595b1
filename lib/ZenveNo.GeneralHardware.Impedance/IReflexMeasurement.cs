using System;

namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// The acoustic reflex: the change of admittance while stimuli of rising level are played.
    /// </summary>
    public interface IReflexMeasurement : IMeasurement
    {
        ReflexType ReflexType { get; set; }

        double TympLevel { get; set; }

        double LevelIncrement { get; set; }

        double StartLevel { get; set; }

        double MaxLevel { get; set; }

        bool AutoStart { get; set; }

        bool AutoStop { get; set; }

        AutoReflexSensitivity Sensitivity { get; set; }

        int OnTime { get; set; }

        bool DriftCompensation { get; set; }

        event NewReflexMeasurementDelegate NewMeasurement;

        event EndOfSubReflexDelegate EndOfSubReflex;

        event ReflexPressureLevelDelegate ReflexPressureLevel;

        bool SetPressureBeforeMeasuring { get; set; }

        /// <summary>
        /// Pressure (daPa) at which the reflexes are measured.
        /// </summary>
        double TestPressure { get; set; }

        /// <summary>
        /// Probe tone frequency (Hz).
        /// </summary>
        int TympFrequency { get; set; }

        ReflexStimulusType StimulusType { get; set; }

        int StimulusFrequency { get; set; }

        bool PressureCompensation { get; set; }

        OutputType OutputType { get; set; }

        bool AutomaticGainControl { get; set; }

        event ReflexStartDelegate ReflexStart;

        IMultiReflexDisplay DisplayOptions { get; }

        bool PumpActiveBetweenreflexes { get; set; }

        int SmoothingIndex { get; set; }

        bool UseIntegrationInReflexdetection { get; set; }
    }
}
