namespace ZenveNo.GeneralHardware.Auxiliary.Calibration
{
    /// <summary>
    /// The signals of the click monitor calibration.
    /// </summary>
    public enum SignalType
    {
        MicrophoneReference = 0,
        Click = 1,
    }
}
