using System;

namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// Boots the device's signal processor with the program of a measurement group.
    /// </summary>
    public interface IBoot
    {
        void Boot(MeasurementGroup measurementGroup);

        bool IsDeviceBooted { get; }

        MeasurementGroup BootedModuleId { get; }

        /// <summary>
        /// Resets the device.
        /// </summary>
        void Reset();
    }
}
