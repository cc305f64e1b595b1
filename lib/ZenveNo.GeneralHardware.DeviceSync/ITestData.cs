namespace ZenveNo.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The data of one test of a session on the device; the measurements given read it.
    /// </summary>
    public interface ITestData
    {
        int TestId { get; }

        int HardwareMeasurementsCount { get; }

        void SetHardwareMeasurements(params IMeasurement[] measurements);
    }
}
