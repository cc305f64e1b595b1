/*
 * Gives per-frequency lower and upper limits for the probe microphone gain and the probe speaker
 * calibration, as matching Min and Max pairs.
 */
namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// Norm limits of the probe calibration.
    /// </summary>
    public interface ICalibrationNorms
    {
        double GetProbeMicrophoneGainNormMin(int frequency);

        double GetProbeMicrophoneGainNormMax(int frequency);

        double GetProbeSpeakerCalibrationNormMin(int frequency);

        double GetProbeSpeakerCalibrationNormMax(int frequency);
    }
}
