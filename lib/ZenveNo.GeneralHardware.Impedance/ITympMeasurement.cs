/*
 * Pressure-swept tympanogram that can be paused and resumed. Through events it reports each
 * sample, actual against target pressure, the ear volume, and a peak and gradient result.
 */
namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// Tympanometry: the admittance of the ear while the pressure is swept.
    /// </summary>
    public interface ITympMeasurement : IMeasurement
    {
        TympType TympType { get; set; }

        double StimulusLevel { get; set; }

        int ProbeFrequency { get; set; }

        double StartPressure { get; set; }

        double StopPressure { get; set; }

        TympPumpSpeed PumpSpeed { get; set; }

        double Resolution { get; set; }

        /// <summary>
        /// Takes one of AmbientPressure_N, UserDifined or eSameAsMeasurementStart, and is set
        /// beside PressureAfterMeasurement.
        /// </summary>
        PressureValueType AfterMeasurementPressureType { get; set; }

        double PressureAfterMeasurement { get; set; }

        ITympDisplay DisplayOptions { get; }

        bool AutoStart { get; set; }

        event TympEarVolumeDelegate EarVolumeMeasurement;

        /// <summary>
        /// Each call gives the actual pressure first, then the target pressure.
        /// </summary>
        event TympPressureDelegate PressureMeasurement;

        void Pause();

        void Resume();

        event NewTympMeasurementDelegate NewMeasurement;

        event TympResultDelegate TympResult;
    }
}
