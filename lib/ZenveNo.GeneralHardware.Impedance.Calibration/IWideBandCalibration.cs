using System;

namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// Calibration of the wide band (click) probe in its calibration tubes.
    /// </summary>
    public interface IWideBandCalibration : IMeasurement
    {
        bool LongTube { set; }

        bool CalibrationDone { get; }

        double FinalChi { get; }

        double FinalErrorRMS { get; }

        event Action<string> NewMeasurement;
    }
}
