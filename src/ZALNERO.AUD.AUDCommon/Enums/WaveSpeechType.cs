namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// Represents Speech test type, Numbers, Words or Sentences
    /// </summary>
    public enum WaveSpeechType : int
    {
        /// <summary>
        /// Numbers as stimulus types
        /// </summary>
        Numbers = 0,
        /// <summary>
        /// Words as stimulus type
        /// </summary>
        Words = 1,
        /// <summary>
        /// Sentences as stimulus type
        /// </summary>
        Sentences = 2
    }
}
