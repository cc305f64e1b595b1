namespace ZALNERO.HIT.HITCommon
{
    /// <summary>
    /// Texts and classifications shared by the HIT test results.
    /// </summary>
    public static class HITUtility
    {
        /// <summary>
        /// The analysis as printed in front of "oct": "FFT", "1/3", "1/6", "1/12" or "1/24".
        /// </summary>
        public static string RecordingMethodsToString(RecordingMethod recordingMethod)
        {
            switch (recordingMethod)
            {
                case RecordingMethod.Octave_1_3:
                    return "1/3";
                case RecordingMethod.Octave_1_6:
                    return "1/6";
                case RecordingMethod.Octave_1_12:
                    return "1/12";
                case RecordingMethod.Octave_1_24:
                    return "1/24";
                default:
                    return Properties.Resource.textFFT;
            }
        }

        /// <summary>
        /// A chirp is one sweep through the band (Sweep); tones and noises are recorded frequency
        /// by frequency or as a spectrum (Frequency).
        /// </summary>
        public static RecordingType RecordingType(StimulusType stimulusType)
        {
            if (stimulusType == StimulusType.Chirp)
            {
                return HITCommon.RecordingType.Sweep;
            }
            return HITCommon.RecordingType.Frequency;
        }
    }
}
