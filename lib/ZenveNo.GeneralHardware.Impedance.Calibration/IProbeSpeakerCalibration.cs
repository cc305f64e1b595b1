/*
 * Calibrates the probe speaker and microphone at one Frequency and CalibrationLevel. Gain results,
 * gains outside their range together with the limit, and changes of the value's range arrive
 * through the three events.
 */
namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// Calibration of the probe speaker and microphone.
    /// </summary>
    public interface IProbeSpeakerCalibration : IMeasurement
    {
        event ProbeMichrophoneResultDelegate ProbeMichrophoneResult;

        event ProbeMichrophoneGainOutOfRangeDelegate ProbeMichrophoneGainOutOfRange;

        event CalibrationValueRangeChangedDelegate CalibrationValueRangeChanged;

        int Frequency { get; set; }

        double CalibrationLevel { get; set; }

        double CalibrationValue { get; set; }

        void CalculateGain();

        void UpdateConfiguration();
    }
}
