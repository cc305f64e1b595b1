/*
 * Callback types for the hearing-instrument test: per-frequency level pairs, distortion figures
 * and battery current.
 */
namespace ZenveNo.GeneralHardware.HitRem
{
    public delegate void FrequencyMeasurementDelegate(int frequency, double referenceLevel, double measuredLevel);

    public delegate void NewDistorsionMeasurementDelegate(double distortionTotal, double distortion2ndOrder, double distortion3rdOrder);

    public delegate void BatteryCurrentDelegate(int frequency, double current);
}
