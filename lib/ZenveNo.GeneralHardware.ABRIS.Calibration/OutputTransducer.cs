namespace ZenveNo.GeneralHardware.ABRIS.Calibration
{
    /// <summary>
    /// The outputs used by ABRIS.
    /// </summary>
    public enum OutputTransducer
    {
        None,
        ProbeCh2,
        Headset1Left,
        Headset1Right,
    }
}
