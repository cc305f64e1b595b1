using System;

namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// Calibration of the volume measurement in cavities of known size.
    /// </summary>
    public interface IVolumeCalibration : IMeasurement
    {
        int Frequency { get; set; }

        /// <summary>
        /// The cavity the probe is placed in.
        /// </summary>
        CavitySize CavitySize { get; set; }

        event VolumeCalibrationResultDelegate VolumeCalibrationResult;
    }
}
