using System;

namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// Eustachian tube function with a perforated ear drum: the pressure at which the tube opens and closes.
    /// </summary>
    public interface IEtfPerforatedMeasurement : IMeasurement
    {
        double StartPressure { get; set; }

        int Duration { get; set; }

        void Pause();

        void Resume();

        bool AutoStart { get; set; }

        event NewEtfPerforatedMeasurementDelegate NewMeasurement;

        event EustaticTubeOpenDelegate EustaticTubeOpen;

        event EustaticTubeClosedDelegate EustaticTubeClosed;
    }
}
