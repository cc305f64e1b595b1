/*
 * Checks the volume measurement. EarVolumeMeasurement reports phase, volume and probe status, and
 * Start takes the frequency directly.
 */
using System;

namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// Checks the volume measurement.
    /// </summary>
    public interface IVolumeTest : IMeasurement
    {
        int Frequency { get; set; }

        event VolumeDataDelegate EarVolumeMeasurement;

        void Start(int frequency);
    }
}
