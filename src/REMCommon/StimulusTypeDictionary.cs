using System.Collections.Generic;
using REMCommon.Properties;

namespace REMCommon
{
    /// <summary>
    /// The display text of each stimulus type, and the stimuli the user has hidden from the
    /// stimulus lists (saved as HiddenStimulusTypes in the user settings).
    /// </summary>
    public static class StimulusTypeDictionary
    {
        private static readonly List<StimulusType> hiddenStimuli = new List<StimulusType>();

        /// <summary>
        /// The hidden stimuli; the list itself is shared, so adding to it hides a stimulus.
        /// </summary>
        public static List<StimulusType> HiddenStimuli
        {
            get { return hiddenStimuli; }
        }

        /// <summary>
        /// The text resource named "text" plus the member name (PinkNoise has no prefix; an
        /// undefined stimulus reads as unknown).
        /// </summary>
        public static string GetStimulusTypeText(StimulusType stimulusType)
        {
            switch (stimulusType)
            {
                case StimulusType.UNDEF:
                    return Resource.textUnknown;
                case StimulusType.PinkNoise:
                    return Resource.PinkNoise;
            }
            string text = Resource.ResourceManager.GetString("text" + stimulusType, Resource.Culture);
            return text ?? stimulusType.ToString();
        }
    }
}
