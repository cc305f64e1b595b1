namespace ZenveNo.GeneralHardware.ABRIS
{
    /// <summary>
    /// The stimuli of the ABRIS test and the signals of its calibration.
    /// </summary>
    public enum SignalType
    {
        Unknown,
        STG6_Barn,
        STG6_Kvinna,
        SpeechGreen,
        NB,
        Click,
        Shaped,
        Tone,
        WN,
        WNHAT10,
        WNHAT15,
        SWN,
    }
}
