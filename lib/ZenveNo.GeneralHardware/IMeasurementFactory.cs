namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// Makes the measurements and services of one measurement family (one namespace).
    /// </summary>
    public interface IMeasurementFactory
    {
        T GetInterface<T>();

        T CreateMeasurement<T>();
    }
}
