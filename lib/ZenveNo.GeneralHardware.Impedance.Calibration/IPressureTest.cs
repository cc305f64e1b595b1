using System;

namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// Checks the pump and the pressure sensors.
    /// </summary>
    public interface IPressureTest : IMeasurement
    {
        TympPumpSpeed PumpSpeed { get; set; }

        double DesiredPressure { get; set; }

        event Action<double> NewMeasurement;

        bool UseExpansionChamber { get; set; }

        void Ventilate();
    }
}
