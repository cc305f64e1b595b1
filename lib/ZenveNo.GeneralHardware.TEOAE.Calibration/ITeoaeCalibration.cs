/*
 * Calibration of the TEOAE probe microphone, run as a measurement. It takes a SignalType and a
 * calibration value and gives a gain with its MinGain and MaxGain. It reports the gain through
 * ProbeMichrophoneResult, and an ErrorRange with a limit through ProbeMichrophoneGainOutOfRange.
 */
namespace ZenveNo.GeneralHardware.TEOAE.Calibration
{
    /// <summary>
    /// Calibration of the TEOAE probe microphone.
    /// </summary>
    public interface ITeoaeCalibration : IMeasurement
    {
        SignalType Signal { get; set; }

        double CalibrationValue { get; set; }

        double CalibrationLevel { get; }

        void CalculateGain();

        double Gain { get; }

        double MinGain { get; }

        double MaxGain { get; }

        event MichrophoneResultDelegate ProbeMichrophoneResult;

        event MichrophoneRangeDelegate ProbeMichrophoneGainOutOfRange;
    }
}
