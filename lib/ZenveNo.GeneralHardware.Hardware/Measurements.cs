namespace ZenveNo.GeneralHardware.Hardware
{
    /// <summary>
    /// The device's numbers of its measurements (IMeasurement.MeasurementId): the high word is
    /// the measurement group, the low word the measurement within it.
    /// </summary>
    public enum Measurements
    {
        Decay = 0x00020003,
        DpGram = 0x00030001,
        DpIo = 0x00030002,
    }
}
