using System;
using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// Calibration of the pressure sensors.
    /// </summary>
    public interface IPressureCalibration : IMeasurement
    {
    }
}
