namespace ZenveNo.GeneralHardware.TEOAE.Calibration
{
    /// <summary>
    /// Norm limits of the TEOAE probe calibration.
    /// </summary>
    public interface ICalibrationNorms
    {
        double GetProbeMicrophoneGainNormMin(SignalType signal);

        double GetProbeMicrophoneGainNormMax(SignalType signal);
    }
}
