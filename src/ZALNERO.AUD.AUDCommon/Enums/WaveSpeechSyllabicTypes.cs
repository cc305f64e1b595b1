using System;
namespace ZALNERO.AUD.AUDCommon.Enums
{
    /// <summary>
    /// Represents Speech list type, Singlesyllabic or Multisyllabic
    /// </summary>
    public enum WaveSpeechSyllabicTypes : int
    {
        /// <summary>
        /// Multisyllabic
        /// </summary>
        Multi = 0,
        /// <summary>
        /// Singlesyllabic
        /// </summary>
        Single  = 1
    }
}
