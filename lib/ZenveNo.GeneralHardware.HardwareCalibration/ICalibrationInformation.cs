using System;

namespace ZenveNo.GeneralHardware.HardwareCalibration
{
    /// <summary>
    /// When the device was calibrated and when it is due again.
    /// </summary>
    public interface ICalibrationInformation
    {
        DateTime LastCalibrationDate { get; }

        DateTime NextCalibrationDate { get; set; }

        string CalibrationContact { get; set; }
    }
}
