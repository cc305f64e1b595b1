using System;
using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// Calibration of the pressure sensors.
    /// </summary>
    public interface IPressureCalibration : IMeasurement
    {
        IEnumerable<SensorType> SupportedSensors { get; }

        /// <summary>
        /// The sensor to calibrate (AllSensors: the three in one pass).
        /// </summary>
        SensorType SensorType { get; set; }

        /// <summary>
        /// The pressure (daPa) applied to the sensors: 0 or -200.
        /// </summary>
        int CalibrationPressure { get; set; }

        /// <summary>
        /// The raw reading of a calibrated sensor.
        /// </summary>
        event Action<SensorType, double> PressureCalibrationResult;
    }
}
