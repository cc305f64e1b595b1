namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// Represents Speech test method
    /// </summary>
    public enum WaveSpeechRunningMode : int
    {
        /// <summary>
        /// Nothing changes depending on pasient response, the operator have to change wave-file and jump levels manualy
        /// </summary>
        Manual = 0,
        /// <summary>
        /// Faster than manual 
        /// </summary>
        TimeOut = 1,
        /// <summary>
        /// Faster than manual 
        /// </summary>
        Continue = 2 
    }
}
