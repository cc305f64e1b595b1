using System;

namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// The reflex decay: the admittance during a long stimulus.
    /// </summary>
    public interface IDecayMeasurement : IMeasurement
    {
        bool AutomaticLevelSearch { get; set; }

        double StartSearchLevel { get; set; }

        double MaxSearchLevel { get; set; }

        double SearchWarningLevel { get; set; }

        double Level { get; set; }

        int Duration { get; set; }

        IReflexDisplay DisplayOptions { get; }

        event NewDecayMeasurementDelegate NewMeasurement;

        bool DriftCompensation { set; get; }

        event NewReflexMeasurementDelegate NewReflexMeasurement;

        bool AutoStart { get; set; }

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
    }
}
