namespace ZenveNo.GeneralHardware.Audiometer.Calibration
{
    /// <summary>
    /// The transducer types an audiometer output can be set up with.
    /// </summary>
    public enum TransducerType
    {
        Undefined,
        HDA200IEC711Coupler,
        FreeField45275,
        FreeField45275LF,
        FreeFieldSpeaker,
        FreeFieldSpeakerHF,
        FreeFieldSpeakerLF,
    }
}
