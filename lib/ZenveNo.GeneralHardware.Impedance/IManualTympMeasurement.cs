/*
 * Tympanogram with a DesiredPressure, MinPressure and MaxPressure in place of ITympMeasurement's
 * start and stop pressures. Its sample, pressure and result events use the same delegates as
 * ITympMeasurement.
 */
using System;

namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// Tympanometry with the pressure set by hand.
    /// </summary>
    public interface IManualTympMeasurement : IMeasurement
    {
        double StimulusLevel { get; set; }

        int ProbeFrequency { get; set; }

        double MinPressure { get; set; }

        double MaxPressure { get; set; }

        double DesiredPressure { get; set; }

        TympPumpSpeed PumpSpeed { get; set; }

        double Resolution { get; set; }

        event NewTympMeasurementDelegate NewMeasurement;

        event TympPressureDelegate PressureMeasurement;

        event TympResultDelegate TympResult;

        /// <summary>
        /// Unlike ITympMeasurement, the ear volume arrives as Action&lt;double&gt;, not as
        /// TympEarVolumeDelegate.
        /// </summary>
        event Action<double> EarVolumeMeasurement;

        bool AutoStart { get; set; }

        PressureValueType AfterMeasurementPressureType { get; set; }
    }
}
