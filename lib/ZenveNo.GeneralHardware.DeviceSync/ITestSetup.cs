using System.IO;

namespace ZenveNo.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The device setup of one test of a protocol.
    /// </summary>
    public interface ITestSetup
    {
        int MeasurementsCount { get; }

        int Id { get; }

        void SetHardwareMeasurements(params IMeasurement[] measurements);
    }
}
