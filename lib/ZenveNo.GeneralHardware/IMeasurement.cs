using System;

namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// A measurement that the hardware runs; the measurement interfaces derive from it.
    /// </summary>
    public interface IMeasurement
    {
        bool Running { get; }

        void Start();

        void Stop();

        /// <summary>
        /// The measurement has ended; the argument is its error code (0: ended normally).
        /// </summary>
        event EndMeasurementDelegate EndMeasurement;

        bool GetFeatureSupported(string name);

        /// <summary>
        /// The measurement interface that this measurement was created for.
        /// </summary>
        Type GetInterfaceType { get; }
    }
}
