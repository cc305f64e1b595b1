namespace ZALNERO.HIT.HITCommon
{
    /// <summary>
    /// The test signal. StimulusTypeDictionary gives the text of each.
    /// </summary>
    public enum StimulusType
    {
        undefined = -1,
        PureTone = 0,
        WarbleTone = 1,
        RandomNoise = 2,
        PseudoRandomNoise = 3,
        WNBandLimited = 4,
        SpeechNoise = 5,
        Chirp = 6
    }
}
