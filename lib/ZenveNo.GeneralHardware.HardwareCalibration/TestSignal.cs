namespace ZenveNo.GeneralHardware.HardwareCalibration
{
    /// <summary>
    /// The signals of the attenuator test.
    /// </summary>
    public enum TestSignal
    {
        PureTone,
    }
}
