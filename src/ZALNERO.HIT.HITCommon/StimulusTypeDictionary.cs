/*
 * Turns a stimulus type into the text shown for it, read from the project's string resources; the
 * lookup keeps no state and has no side effects.
 */
using ZALNERO.HIT.HITCommon.Properties;

namespace ZALNERO.HIT.HITCommon
{
    /// <summary>
    /// The display text of each stimulus type.
    /// </summary>
    public static class StimulusTypeDictionary
    {
        public static string GetStimulusTypeText(StimulusType stimulusType)
        {
            switch (stimulusType)
            {
                case StimulusType.PureTone:
                    return Resource.textPureTone;
                case StimulusType.WarbleTone:
                    return Resource.textWarbleTone;
                case StimulusType.RandomNoise:
                    return Resource.textRandomNoise;
                case StimulusType.PseudoRandomNoise:
                    return Resource.textPseudoRandomNoise;
                case StimulusType.WNBandLimited:
                    return Resource.textWNBandLimited;
                case StimulusType.SpeechNoise:
                    return Resource.textSpeechNoise;
                case StimulusType.Chirp:
                    return Resource.textChirp;
                default:
                    // The undefined member (-1) and any integer cast to the enum outside 0 to 6,
                    // such as 7, land here and get the undefined text instead of an exception.
                    return Resource.textUndefined;
            }
        }
    }
}
