namespace ZenveNo.GeneralHardware.Audiometer.Calibration
{
    /// <summary>
    /// The state of the plug of an output.
    /// </summary>
    public enum PlugState
    {
        NoPlug,
        Detected,
        Correct,
        Incorrect,
    }
}
