/*
 * Calibration of one DPOAE output at a chosen signal and frequency. It calculates a gain and
 * raises events for the probe microphone result and for value ranges.
 */
namespace ZenveNo.GeneralHardware.OAE.Calibration
{
    /// <summary>
    /// Calibration of a DPOAE output.
    /// </summary>
    public interface ITransducerCalibration : IMeasurement
    {
        OutputTransducer Output { set; get; }

        /// <summary>
        /// Resolves to this namespace's SignalType (None or Tone), not to the impedance SignalType.
        /// </summary>
        SignalType Signal { set; get; }

        int Frequency { set; get; }

        double CalibrationLevel { set; get; }

        void UpdateConfiguration();

        double CalibrationValue { set; get; }

        double MinCalibrationValue { get; }

        double MaxCalibrationValue { get; }

        event MichrophoneResultDelegate ProbeMichrophoneResult;

        event MichrophoneRangeDelegate ProbeMichrophoneGainOutOfRange;

        event MichrophoneRangeDelegate CalibrationValueRangeChanged;

        void CalculateGain();

        /// <summary>
        /// Gain is read-only; CalculateGain is the only member that names its calculation.
        /// </summary>
        double Gain { get; }
    }
}
