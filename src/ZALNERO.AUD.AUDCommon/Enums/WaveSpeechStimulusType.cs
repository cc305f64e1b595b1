namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// Represents Speech test type, MultiSyllabicNumber, MultiSyllabicWord, Sentence, SingleSyllabicNumber or SingleSyllabicWord
    /// </summary>
    public enum WaveSpeechStimulusType : int
    {
        /// <summary>
        /// No test set
        /// </summary>
        Unknown =-1,
        /// <summary>
        /// Multisyllabic numbers
        /// </summary>
        MultiSyllabicNumber = 0,
        /// <summary>
        /// Multisyllabic words
        /// </summary>
        MultiSyllabicWord = 1, 
        /// <summary>
        /// Multisyllabic sentences
        /// </summary>
        Sentence = 2, 
        /// <summary>
        /// Singlesyllabic numbers
        /// </summary>
        SingleSyllabicNumber = 3, 
        /// <summary>
        /// Singlesyllabic words
        /// </summary>
        SingleSyllabicWord = 4
    }
}
