namespace ZenveNo.GeneralHardware.Hardware
{
    /// <summary>
    /// The device's numbers of its measurements (IMeasurement.MeasurementId): the high word is
    /// the measurement group, the low word the measurement within it.
    /// </summary>
    public enum Measurements
    {
        ClickMonitor = 0x40000001,
        TransducerCalibration = 0x40020001,
        ProbeSpeakerCalibration = 0x40020002,
        PressureTest = 0x40020005,
        Tymp = 0x00020001,
        Decay = 0x00020003,
        SweptProbeTone = 0x00020007,
        WideBandReflexTest = 0x0002000A,
        DpGram = 0x00030001,
        DpIo = 0x00030002,
    }
}
