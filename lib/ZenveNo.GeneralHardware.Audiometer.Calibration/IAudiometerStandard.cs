/*
 * Lists the tone and speech standards by name and holds the chosen ones, the calibration method
 * and the preferred level. It also yields the calibration values for a transducer.
 */
using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.Audiometer.Calibration
{
    /// <summary>
    /// The calibration standards of the audiometer.
    /// </summary>
    public interface IAudiometerStandard
    {
        IEnumerable<string> ToneStandards { get; }

        string CurrentToneStandard { get; set; }

        IEnumerable<string> SpeechStandards { get; }

        string CurrentSpeechStandard { get; set; }

        LevelMode CalibrationMethod { get; set; }

        PreferredCalibrationLevel PreferredCalibrationLevel { get; set; }

        /// <summary>
        /// Each CalibrationInfo covers one signal, frequency and filter and carries its HL-to-SPL
        /// conversion and maximum level.
        /// </summary>
        IEnumerable<CalibrationInfo> GetCalibrationInfo(TransducerType transducerType, FreeFieldMode freeFieldMode, int angle);
    }
}
